/*
 * Holds one mail recipient's record: identifiers, type, salutation, first and last name, company,
 * e-mail address and a free-text mail status. Most properties write through the inherited
 * SetProperty, while MAIL_STATUS is assigned to its field directly. Besides helpers that format
 * the name and extract the mail host, Clone and the copy constructor build a duplicate with a
 * fresh braced GUID as ID, "_Kopie" appended to the name and a cleared status.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using Newtonsoft.Json;



namespace InfoMail.Contract
{
    [Serializable]
    [XmlRoot( "Adresse" )]
    public class Adresse : NotificationBase
    {
        public Adresse()
        {
        }

        public Adresse( Adresse Vater )
        {
            this.Clone( Vater );
        }

        [DataMember]
        public string ID
        {
            get => _id;
            set => SetProperty( ref _id, value );
        }

        /// <summary>
        /// With DefaultValueHandling.Ignore, Json.NET leaves this property out when it is null, the
        /// default for a string; an empty string is still written.
        /// </summary>
        [DataMember]
        [JsonProperty( DefaultValueHandling = DefaultValueHandling.Ignore )]
        public string ADR_ID
        {
            get => _adr_id;
            set => SetProperty( ref _adr_id, value );
        }

        [DataMember]
        public string ADR_TYP
        {
            get => _adr_typ;
            set => SetProperty( ref _adr_typ, value );
        }

        /// <summary>
        /// NullValueHandling.Ignore omits this property from JSON when it is null, which for a
        /// string has the same effect as the default-value rule on ADR_ID.
        /// </summary>
        [DataMember]
        [JsonProperty( NullValueHandling = NullValueHandling.Ignore )]
        public string ANREDE
        {
            get => _anrede;
            set => SetProperty( ref _anrede, value );
        }

        [DataMember]
        [JsonProperty( NullValueHandling = NullValueHandling.Ignore )]
        public string VORNAME
        {
            get => _vorname;
            set => SetProperty( ref _vorname, value );
        }

        [DataMember]
        public string NAME
        {
            get => _name;
            set => SetProperty( ref _name, value );
        }

        [DataMember]
        [JsonProperty( DefaultValueHandling = DefaultValueHandling.Ignore )]
        public string FIRMA
        {
            get => _firma;
            set => SetProperty( ref _firma, value );
        }


        [DataMember]
        public string EMAIL
        {
            get => _email;
            set => SetProperty( ref _email, value );
        }

        [DataMember]
        [JsonProperty( DefaultValueHandling = DefaultValueHandling.Ignore )]
        public string MAIL_STATUS
        {
            get => _mail_status;
            set => _mail_status = value;
        }



        public override string ToString()
        {
            var d = "";
            d += "   " + MAIL_STATUS;
            return XNach() + "=" + EMAIL + d.TrimEnd();
        }

        public string Host()
        {
            var nHost = "";
            if ( EMAIL.Contains( "@" ) )
                nHost = EMAIL.Split( '@' )[1];

            return nHost;
        }

        /// <summary>
        /// A null NAME counts as empty; the first name is added after a comma only when it has
        /// characters, so NAME "Meier " alone gives "Meier".
        /// </summary>
        public string XNach()
        {
            var j = ( NAME ?? "" ).TrimEnd();
            if ( VORNAME?.Length > 0 )
                j += ", " + VORNAME.TrimEnd();

            return j;
        }


        /// <summary>
        /// Writes the backing fields directly rather than through the setters, so no SetProperty
        /// call runs; the copy gets a new ID in braces, "_Kopie" after the name and an empty
        /// status, and that new ID is returned.
        /// </summary>
        public string Clone( Adresse Vater )
        {
            _id = "{" + Guid.NewGuid() + "}";
            _adr_id = Vater.ADR_ID;
            _adr_typ = Vater.ADR_TYP;
            _anrede = Vater.ANREDE;
            _vorname = Vater.VORNAME;
            _name = Vater.NAME + "_Kopie";
            _firma = Vater.FIRMA;
            _email = Vater.EMAIL;
            _mail_status = "";
            return ID;
        }

        #region private Definitionen

        private string _id;
        private string _adr_id;
        private string _adr_typ;
        private string _anrede;
        private string _vorname;
        private string _name;
        private string _firma;
        private string _email;
        private string _mail_status;

        #endregion
    }
}
