/*
 * Wraps a type fixed at construction as a provider that returns, for any Revit document, the list
 * CollectorUtils.GetElementsOfClass builds for it.
 */
using System;
using System.Collections.Generic;
using DalsaNo.Common.ValueProviders.Interfaces;
using DalsaNo.ElementUtils;
using Autodesk.Revit.DB;

namespace DalsaNo.Common.ValueProviders.Implementations.ElementValues
{
	public class ElementsProviderOfType : IValueProvider<Document, List<Element>>
	{
		private Type _type;

		public ElementsProviderOfType(Type type)
		{
			this._type = type;
		}

		public List<Element> Provide(Document doc)
		{
			// The stored type is reused on each call, so one instance can serve many documents.
			return CollectorUtils.GetElementsOfClass(doc, _type);
		}
	}
}
