/*
 * Two validator descriptors, each of which gives the base class its own class name as its
 * identifier.
 */
namespace MiroLin.BL.Validation
{
	public class ActivableValidatorDescriptor : BaseValidatorDescriptor<ActivableValidatorDescriptor>
	{
		public ActivableValidatorDescriptor(): base("ActivableValidatorDescriptor") {}
	}

	public class XEyeValidatorDescriptor : BaseValidatorDescriptor<XEyeValidatorDescriptor>
	{
		public XEyeValidatorDescriptor() : base("XEyeValidatorDescriptor") { }
	}
}
