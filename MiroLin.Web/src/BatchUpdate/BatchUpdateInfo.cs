/*
 * Names used by batch updating: ENTITY_PARAM_NAME and MODEL_PROPERTY_NAME match the entity and
 * model parameters of ChangeByBatchConfirm, and CHANGE_BY_BATCH_ACTION matches the ChangeByBatch
 * action.
 */
namespace MiroLin.Web.BatchUpdate
{
	public static class BatchUpdateInfo
	{
		public const string CHECK_BOX_CLASS = "batchUpdateCheckbox";
		public const string PROPERTY_FLAG_SUFFIX = "_IsToChange";
		public const string MODEL_PROPERTY_NAME = "model";
		public const string ENTITY_PROPERTY_NAME = "EntityPropertyName";
		public const string ENTITY_PARAM_NAME = "entity";
		public const string EXTENDERS_PROPERTY_NAME = "Extenders";
		public const string UD_FS_PROPERTY_NAME = "UDFs";
		public const string IDENTIFIER_PROPERTY = "IdentifierProperty";
		public const string CHANGE_BY_BATCH_ACTION = "ChangeByBatch";
	}
}
