/*
 * Pairs a Revit element with an Instance and treats the pair as one element. Equality, hashing and
 * the cached UID all combine both unique ids, so one element reached through two instances counts
 * as two.
 */
using System;
using Autodesk.Revit.DB;

namespace DalsaNo.BimCore.Models.BimElement
{
    public class ElementAndDocInstance : IBimElement, IEquatable<IBimElement>
    {
        public Instance DocInst { get; set; }
        public Element E { get; set; }

        public Document Doc => E?.Document;
        private string _uID = "";

        /// <summary>
        /// Built on first read, e.g. "abc-xyz". Even with both null it becomes "-", which is not
        /// blank, so later changes to E or DocInst never rebuild it.
        /// </summary>
        public string UID =>
                string.IsNullOrWhiteSpace(_uID)
                        ? _uID = DocInst?.UniqueId + "-" + E?.UniqueId
                        : _uID;

        public object this[Parameters.IParamInfo p]
        {
            get => p[E, true, true];
            set => p[E, true, true] = value;
        }

        public override bool Equals(object obj) => Equals(obj as IBimElement);

        public bool Equals(IBimElement other) =>
            other != null && E?.UniqueId == other.E?.UniqueId && DocInst?.UniqueId == other.DocInst?.UniqueId;

        public override int GetHashCode() => (E?.UniqueId + "-" + DocInst?.UniqueId).GetHashCode();
    }
}
