// The data types that the server side shares with the service proxies live in the proxies'
// namespaces.
global using Valvinix.DL2.Management.Services.Client.ContentService;
global using Valvinix.DL2.Management.Services.Client.ConfigurationService;
