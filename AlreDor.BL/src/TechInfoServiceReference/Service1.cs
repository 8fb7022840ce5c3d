/*
 * Defines the client-side contract for a session-based WCF service whose three parameterless
 * operations return arrays of SByDto and SetupVerDto. It also defines OperationFail, the data
 * contract each operation may send back as a declared fault. Callers go through a proxy or channel
 * typed as ITechInfoService. A fault matching an operation's FaultContract arrives as
 * FaultException<OperationFail>, whose Detail holds ErrorCode and Message.
 */
namespace AlreDor.BL.TechInfoServiceReference
{
    using System.Runtime.Serialization;
    using System;
    
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
    [global::System.SerializableAttribute()]
    public partial class OperationFail : object, global::System.Runtime.Serialization.IExtensibleDataObject {
        
        /// <summary>
        /// Holds members that the data contract serializer receives but this class does not
        /// declare, so they are written back if the object is serialized again. NonSerialized keeps
        /// this field out of the [Serializable] binary path.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// OptionalField lets [Serializable] deserialization accept a stream that lacks this field,
        /// leaving it null.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrorCodeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MessageField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// With EmitDefaultValue false, a null ErrorCode is left out of the serialized message
        /// instead of being written as nil.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ErrorCode {
            get {
                return this.ErrorCodeField;
            }
            set {
                this.ErrorCodeField = value;
            }
        }
        
        /// <summary>
        /// Like ErrorCode, a null Message is omitted, so a received fault may carry either string
        /// as null.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Message {
            get {
                return this.MessageField;
            }
            set {
                this.MessageField = value;
            }
        }
    }
    
    /// <summary>
    /// SessionMode.Required makes the configured binding support sessions, or the channel cannot be
    /// built. Endpoint entries in configuration refer to this contract by its ConfigurationName.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.ServiceContractAttribute(ConfigurationName="TechInfoServiceReference.ITechInfoService", SessionMode=global::System.ServiceModel.SessionMode.Required)]
    public interface ITechInfoService {
        
        /// <summary>
        /// Action and ReplyAction are the SOAP action headers that the request is dispatched on and
        /// the reply carries. FaultContract declares OperationFail as the typed fault under its own
        /// fault action.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITechInfoService/GetCompanySBys", ReplyAction="http://tempuri.org/ITechInfoService/GetCompanySBysResponse")]
        [global::System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.TechInfoServiceReference.OperationFail), Action="http://tempuri.org/ITechInfoService/GetCompanySBysOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        SByDto[] GetCompanySBys();
        
        /// <summary>
        /// Same pattern as GetCompanySBys, with its own action, reply and fault action strings.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITechInfoService/GetAccountSBys", ReplyAction="http://tempuri.org/ITechInfoService/GetAccountSBysResponse")]
        [global::System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.TechInfoServiceReference.OperationFail), Action="http://tempuri.org/ITechInfoService/GetAccountSBysOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        SByDto[] GetAccountSBys();
        
        /// <summary>
        /// Returns SetupVerDto items rather than SByDto. It follows the same action and fault
        /// pattern as the two operations above.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITechInfoService/GetSetupVersions", ReplyAction="http://tempuri.org/ITechInfoService/GetSetupVersionsResponse")]
        [global::System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.TechInfoServiceReference.OperationFail), Action="http://tempuri.org/ITechInfoService/GetSetupVersionsOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        SetupVerDto[] GetSetupVersions();
    }
}
