/*
 * Holds the description of one configuration setting. It records where the setting belongs (an IP
 * address, a fixture id and a path), its name and display name, the current and default value, a
 * read-only flag, and validation data with a description. Each property only gets or sets its
 * field, with no checks or conversions. An unset instance therefore has null strings, a FixtureId
 * of 0 and ReadOnly false.
 */
namespace Valvinix.DL2.Management.Services.Client.ConfigurationService
{
    public class ConfigurationData
    {
        private string ipAddress;
        private int fixtureId;
        private string path;
        private string name;
        private string displayName;
        /// <summary>
        /// Backing field of Value.
        /// </summary>
        private string valu;
        private string defaultValue;
        /// <summary>
        /// Only stored; this class does not stop Value from being set when it is true.
        /// </summary>
        private bool readOnly;
        /// <summary>
        /// Kept as an opaque string; nothing here parses or applies it.
        /// </summary>
        private string validationData;
        /// <summary>
        /// Free text stored beside ValidationData; this class does not tie the two together.
        /// </summary>
        private string validationDataDescription;

        public string IpAddress
        {
            get
            {
                return ipAddress;
            }
            set
            {
                ipAddress = value;
            }
        }
        public int FixtureId
        {
            get
            {
                return fixtureId;
            }
            set
            {
                fixtureId = value;
            }
        }

        public string Path
        {
            get
            {
                return path;
            }
            set
            {
                path = value;
            }
        }
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        public string DisplayName
        {
            get
            {
                return displayName;
            }
            set
            {
                displayName = value;
            }
        }

        public string Value
        {
            get
            {
                return valu;
            }
            set
            {
                valu = value;
            }
        }
        public string DefaultValue
        {
            get
            {
                return defaultValue;
            }
            set
            {
                defaultValue = value;
            }
        }
        public bool ReadOnly
        {
            get
            {
                return readOnly;
            }
            set
            {
                readOnly = value;
            }
        }
        public string ValidationData
        {
            get
            {
                return validationData;
            }
            set
            {
                validationData = value;
            }
        }
        public string ValidationDataDescription
        {
            get
            {
                return validationDataDescription;
            }
            set
            {
                validationDataDescription = value;
            }
        }
    }
}
