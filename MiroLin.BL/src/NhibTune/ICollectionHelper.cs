/*
 * Internal contract for selecting, removing and adding the elements of a collection, and for
 * extracting a value from an element.
 */
using System.Collections;

namespace MiroLin.BL.NhibTune
{
	internal interface ICollectionHelper
	{
		IEnumerable SelectElements(System.Func<object, bool> matcher);
		void DeleteElements(IEnumerable elements);
		void AddElement(object element);
		void AddElementWithAdjustment(object element, object adjustElement);
		object ExtractValueFromElement(object element);
	}
}
