namespace Valvinix.DL2.Tools
{
    /// <summary>
    /// Defines a logger procedure that can be used by DLL Consumers to provide a callback
    /// log procedure for the DLL.
    /// </summary>
    /// <param name="message">The log message to write.</param>
    public delegate void Logger(string message);
}
