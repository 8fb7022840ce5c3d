/*
 * Key strings for values kept in the MVC session; code that writes a value and code that reads it
 * must use the same constant.
 */
namespace MiroLin.Web.Request
{
	public static class MvcSessionConsts
	{
		public const string TEMP_CONFIG_KEY = "TEMP_FILTER_KEY_";
		public const string UDF_DEF_ENTITY = "udfDefEntity";
		public const string UDF_TYPE_CODE = "udfTypeCode";
		public const string MAPPING_TO_USER_ID = "MappingToUserId";
		public const string CHANGING_SAGE_ID_PASSW_USER_ID = "ChangingSageIdPasswUserId";
		public const string SAGEID_SSO_SESSION = "SAGEID_SSOSession";
		public const string TASKS_ALLOWED = "TASKS_ALLOWED";
		public const string MENU_ENTRIES_BY_MODULE = "MENU_ENTRIES_BY_MODULE";
		public const string XEYE_MODE_CONFIG = "XEYE_MODE_CONFIG";
	}
}
