/*
 * Describes an SNMP OID entry as a name plus a value type, which falls back to BYTE_BUF when none
 * is given; SFInitializer sits beside it with no state.
 */
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.CompilerServices;
using System.Security;
using std;
using Microsoft.VisualC;

namespace DeviceIOWrapper
{
    public class SNMPOIDDescCLR
    {
        private string m_name;
        /// <summary>
        /// Constructors that take no type keep this BYTE_BUF initializer, so an unset type reads
        /// back as BYTE_BUF.
        /// </summary>
        private OIDValueTypeCLR m_type = OIDValueTypeCLR.BYTE_BUF;
        public SNMPOIDDescCLR(string name)
        {
            this.m_name = name;
            this.m_type = OIDValueTypeCLR.BYTE_BUF;
        }
        /// <summary>
        /// m_name stays null here, so getName returns null until setName is called.
        /// </summary>
        public SNMPOIDDescCLR(OIDValueTypeCLR type)
        {
            this.m_type = type;
        }
        public SNMPOIDDescCLR(string name, OIDValueTypeCLR type)
        {
            this.m_name = name;
            this.m_type = type;
        }
        public SNMPOIDDescCLR()
        {
        }
        public string getName()
        {
            return this.m_name;
        }
        public void setName(string name)
        {
            this.m_name = name;
        }
        public OIDValueTypeCLR getType()
        {
            return this.m_type;
        }
        public void setType(OIDValueTypeCLR type)
        {
            this.m_type = type;
        }
    }

    /// <summary>
    /// Declares no fields and has an empty constructor, so creating one only allocates the object.
    /// </summary>
    public class SFInitializer
    {
        public SFInitializer()
        {
        }
    }
}
