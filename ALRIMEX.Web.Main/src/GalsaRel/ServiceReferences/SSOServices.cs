namespace GalsaRel.ServiceReferences {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sso.sage.com")]
    public enum FailureReason {

        /// <remarks/>
        ProtocolViolation,

        /// <remarks/>
        UnknownAccount,

        /// <remarks/>
        AccountNotActivated,

        /// <remarks/>
        AccountSoftLocked,

        /// <remarks/>
        AccountHardLocked,

        /// <remarks/>
        AccountExpired,

        /// <remarks/>
        AccountNotRegistered,

        /// <remarks/>
        SessionExpired,

        /// <remarks/>
        SignOnAttemptNotFound,

        /// <remarks/>
        SignOnCancelled,

        /// <remarks/>
        AccountPasswordReset,

        /// <remarks/>
        ValidationFailed,

        /// <remarks/>
        AccountBlocked,

        /// <remarks/>
        None,

        /// <remarks/>
        AccountHasSession,

        /// <remarks/>
        OtherAccountHasSession,

        /// <remarks/>
        PassportLocked,

        /// <remarks/>
        PassportDisabled,

        /// <remarks/>
        PassportNotVerified,

        /// <remarks/>
        PassportSageIDPasswordResetRequired,

        /// <remarks/>
        PassportFailed,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sso.sage.com")]
    public enum ClientType {

        /// <remarks/>
        Unknown,

        /// <remarks/>
        Web,

        /// <remarks/>
        Desktop,

        /// <remarks/>
        Mobile,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sso.sage.com")]
    public enum AccountSecurityFailureReason {

        /// <remarks/>
        ProtocolViolation,

        /// <remarks/>
        AttemptCancelled,

        /// <remarks/>
        AccountHardLocked,

        /// <remarks/>
        ValidationFailed,

        /// <remarks/>
        SessionExpired,

        /// <remarks/>
        UserNotSignedIn,

        /// <remarks/>
        AccountExpired,

        /// <remarks/>
        HistoricalPasswordCheckFail,

        /// <remarks/>
        EmailAddressExists,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sso.sage.com")]
    public enum ActivationStatus {

        /// <remarks/>
        NotActivated,

        /// <remarks/>
        Activated,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sso.sage.com")]
    public enum EffectiveState {

        /// <remarks/>
        Active,

        /// <remarks/>
        SoftLocked,

        /// <remarks/>
        HardLocked,

        /// <remarks/>
        Expired,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sso.sage.com")]
    public enum AuthenticationType {

        /// <remarks/>
        X509,

        /// <remarks/>
        SecretKey,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sso.sage.com")]
    public enum EmailType {

        /// <remarks/>
        Activation,

        /// <remarks/>
        PasswordRecovery,

        /// <remarks/>
        PasswordChangedNotification,

        /// <remarks/>
        EmailVerificationCode,

        /// <remarks/>
        EmailChangeNotification,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sso.sage.com")]
    public enum ForceCaptchaDisplayMode {

        /// <remarks/>
        Immediate,

        /// <remarks/>
        SecurityCheck,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sso.sage.com")]
    public enum CaptchaTheme {

        /// <remarks/>
        Red,

        /// <remarks/>
        White,

        /// <remarks/>
        BlackGlass,

        /// <remarks/>
        Clean,

        /// <remarks/>
        Custom,

        /// <remarks/>
        v2darkimage,

        /// <remarks/>
        v2lightimage,

        /// <remarks/>
        v2darkaudio,

        /// <remarks/>
        v2lightaudio,

        /// <remarks/>
        v2custom,

        /// <remarks/>
        Fallback,

        /// <remarks/>
        FallbackCustom,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sso.sage.com")]
    public enum AutomaticSignOnMode {

        /// <remarks/>
        AlwaysAutomaticSignOn,

        /// <remarks/>
        OptionalAutomaticSignOn,

        /// <remarks/>
        NoAutomaticSignOn,

        /// <remarks/>
        AlwaysRequestCredentials,
    }
}
