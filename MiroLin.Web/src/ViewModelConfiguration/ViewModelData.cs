/*
 * Bundles what identifies a requested view model and turns it into a lookup key. With neither
 * creation arguments nor variation parameters set, the key is just the type's long name. Otherwise
 * the name, the variation string and the argument strings are joined by GetKeyString.
 */
namespace MiroLin.Web.ViewModelConfiguration {
	using System;
	using System.Collections.Generic;

	public class ViewModelData {
		public Type ViewModelType { get; set; }
		// VariationParameters (VisualCulture etc.)
		public BaseViewModelVariationParameters VMvParams { get; set; }

		public object[] VmCreationParameters { get; set; }

		public bool IsToPreserveThreadData { get; set; }

		public IDictionary<string, object> AdditionalParams { get; set; }

		/// <summary>
		/// Builds an array of str1, str2, then each object's ToString(); e.g. ("T", "", {5}) gives
		/// {"T", "", "5"}. A null element in objArr throws.
		/// </summary>
		private static string[] GetStringArray(string str1, string str2, object[] objArr) {
			var arrLen = objArr.Length;
			var res = new string[arrLen + 2];
			res[0] = str1;
			res[1] = str2;
			if(arrLen > 0) {
				Array.Copy(Array.ConvertAll(objArr, obj => obj.ToString()), 0, res, 2, arrLen);
			}
			return res;
		}

		public string GetKey() {
			var typeName = BaseViewModelVariationParameters.GetTypeLongName(this.ViewModelType);
			// получение скомпилиованной страницы - новый вариант с пар-ми
			if(VmCreationParameters != null || VMvParams != null) {
				return BaseViewModelVariationParameters.GetKeyString(
					VmCreationParameters != null ? GetStringArray(typeName, VMvParams != null ? VMvParams.ToString() : string.Empty, VmCreationParameters)
					: new[] { typeName, VMvParams.ToString() }
				);
			}
			return typeName;
		}
	}
}
