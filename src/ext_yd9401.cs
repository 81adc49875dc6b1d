/*
 * Plain data records for a list of server, client and port strings, with the list exposed for
 * property-grid editing.
 */
#define SENSOR

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SolriRo
{
    [Serializable]
    public class YD9401_Client
    {
        public YD9401_Client()
        {
            // Each string starts as String.Empty, so a new client has no null members.
            Server = String.Empty;
            Client = String.Empty;
            Port = String.Empty;
        }

        public String Server { get; set; }
        public String Client { get; set; }
        public String Port { get; set; }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class YD9401_Clients
    {
        #region Properties
        /// <summary>
        /// There is no initializer and the constructor is empty, so Clients stays null until a list
        /// is assigned; the setter raises no event.
        /// </summary>
        List<YD9401_Client> _Clients;
        [Category("Clients")]
        [DisplayName("Client num")]
        [Description("Client")]
        public List<YD9401_Client> Clients
        {
            get { return _Clients; }
            set { _Clients = value; }
        }
        #endregion

        #region Contructor
        public YD9401_Clients(){}
        #endregion
    }
}
