namespace BRAVEBEX.Proteus.Configuration
{
    using System;
    using System.ComponentModel;
    using System.Text.RegularExpressions;
    using System.Xml.Serialization;
    using BRAVEBEX.Proteus.Util;

    /// <summary>
    ///   DataConnection.
    /// </summary>
    [XmlInclude(typeof (XmlDataConnection))]
    [XmlInclude(typeof (SqlDataConnection))]
    [XmlInclude(typeof (OleDbDataConnection))]
    public abstract class DataConnection : INotifyPropertyChanged
    {
        /// <summary>
        ///   Gets/sets EntityID.
        /// </summary>
        [XmlAttribute]
        public string EntityID { get; set; }

        /// <summary>
        ///   Gets/sets ConnectionString.
        /// </summary>
        [XmlAttribute]
        [DisplayName("ConnectionString")]
        [Editor("BRAVEBEX.Proteus.Configuration.Editors.DataConnectionEditor", typeof(System.Drawing.Design.UITypeEditor))]
        public string ConnectionString { get; set; }

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        [XmlIgnore]
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        [XmlIgnore]
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the credentials.
        /// </summary>
        [XmlAttribute("Credentials")]
        public string Credentials
        {
            get
            {
                // Layout is username, newline, password, then two newlines. The setter reads only
                // the first two newline-separated pieces, so the order must stay the same on both
                // sides.
                var value = $"{Username}\n{Password}\n\n";
                return Encryption.Encrypt(value);
            }
            set
            {
                var credentials = Encryption.Decrypt(value);
                var pieces = credentials?.Split('\n');
                // If decryption yields null or fewer than two pieces, Username and Password keep
                // their current values.
                if (pieces != null && pieces.Length >= 2)
                {
                    Username = pieces[0];
                    Password = pieces[1];
                }
            }
        }

        /// <summary>
        ///   Gets string representaiton.
        /// </summary>
        public override string ToString()
        {
            return string.IsNullOrEmpty(EntityID) ? GetType().Name : EntityID + " (" + GetType().Name + ")";
        }

        /// <summary>
        /// Gets the connection string.
        /// </summary>
        public virtual string GetConnectionString()
        {
            // An empty string, or no current repository, is returned raw, with no field or path
            // substitution.
            if (string.IsNullOrEmpty(ConnectionString) || Repository.Current == null) return ConnectionString;
            // Fields are replaced before the path rewrite, so relative paths that fields insert
            // are rewritten too.
            var connectionString = Repository.Current.ReplaceFields(ConnectionString);

            return
                Regex.Replace(connectionString, @"\.(?<Separator>[\\/])", SubstituteRepositoryPath,
                    RegexOptions.IgnoreCase);
        }

        private string SubstituteRepositoryPath(Match pMatch)
        {
            // Keeps the original slash. For example, ".\data.xml" becomes RepositoryPath followed
            // by "\data.xml".
            return Repository.Current.RepositoryPath + pMatch.Groups["Separator"].Value;
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Links a property change to the event system.
        /// </summary>
        public void OnPropertyChanged(string pPropertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(pPropertyName));
        }

        #endregion

        /// <summary>
        /// Tests this instance.
        /// </summary>
        public abstract void Test();
    }
}
