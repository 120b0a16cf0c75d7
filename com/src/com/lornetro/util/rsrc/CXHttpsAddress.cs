namespace com.lornetro.util.rsrc
{
    public partial class CXHttpsAddress : com.lornetro.util.rsrc.CXRsrcUrlAddress
    {
        public const string PROTOCOL = "https";

        public const int DEF_PORT = 443;

        /// <summary>
        /// Concatenated at compile time, so its length, and with it PROTOCOL_URL_LEN, follows
        /// whatever PROT_SEP the base class defines.
        /// </summary>
        public const string PROTOCOL_URL = PROTOCOL + PROT_SEP;

        /// <summary>
        /// Holds the character count of PROTOCOL_URL. It is set once in the static constructor and
        /// read both through PROTOCOL_URL_LEN and directly by CXRsrcProviderHttp.
        /// </summary>
        internal static int oo;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void op()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 137, 66, 106 })]
        protected internal CXHttpsAddress(com.lornetro.util.rsrc.CXHttpsAddress aAddr) : base((com.lornetro.util.rsrc.CXRsrcUrlAddress)aAddr)
        {
            return;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(26)]
        public override com.lornetro.util.rsrc.CXRsrcUrlAddress clone()
        {
            // Returns a new CXHttpsAddress rather than a base-typed copy, so a cloned address
            // keeps the https protocol, the 443 default and the secured flag.
            return new com.lornetro.util.rsrc.CXHttpsAddress(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 139, 162, 107 })]
        public CXHttpsAddress(string aDomainName, int aPort) : base(aDomainName, aPort)
        {
            return;
        }

        [IKVM.Attributes.LineNumberTableAttribute(32)]
        protected internal override int getDefaultPort()
        {
            // Makes HTTPS addresses fall back to 443. CXRsrcProviderHttp picks the same value on
            // its own when it builds a secured address with no port.
            return DEF_PORT;
        }

        [IKVM.Attributes.LineNumberTableAttribute(38)]
        protected internal override string getProtocol()
        {
            return PROTOCOL;
        }

        [IKVM.Attributes.LineNumberTableAttribute(44)]
        public override bool isSecured()
        {
            // CXRsrcProviderHttp.isSecured forwards to this, so a provider holding this address
            // reports itself secured.
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(typeof(java.lang.CloneNotSupportedException))]
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Bridge | IKVM.Attributes.Modifiers.Synthetic)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [IKVM.Attributes.LineNumberTableAttribute(6)]
        public override object __n5a29863c39811c002e3c2751()
        {
            // Object-typed entry point that forwards to the typed clone().
            return clone();
        }

        [IKVM.Attributes.LineNumberTableAttribute(11)]
        static CXHttpsAddress()
        {
            com.lornetro.util.rsrc.CXRsrcUrlAddress.px();
            // PROTOCOL_URL is a constant, so the length computed here never changes after class
            // initialisation.
            oo = java.lang.String.instancehelper_length(PROTOCOL_URL);
        }

        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
        public static int PROTOCOL_URL_LEN
        {
            [IKVM.Attributes.HideFromJava]
            get
            {
                return oo;
            }
        }
    }
}
