/*
 * Holds the id, insertion point and host element of one Revit element, plus optional facing and
 * hand orientation vectors and a rotation, all readable and replaceable through public properties.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace DalsaNo.Revit.Extentions.Forms
{
    public class SelectedElementsInfo
    {
        private ElementId _id;
        private XYZ _insertionPoint;
        private Element _host;
        private XYZ _facingOrientation;
        private XYZ _handOrientation;
        /// <summary>
        /// Stored exactly as passed in, with no conversion or normalization, and never derived from
        /// the two orientation vectors.
        /// </summary>
        private Double _rotation;

        public XYZ HandOrientation
        {
            get { return _handOrientation; }
            set { _handOrientation = value; }
        }

        public XYZ FacingOrientation
        {
            get { return _facingOrientation; }
            set { _facingOrientation = value; }
        }

        public Double Rotation
        {
            get { return _rotation; }
            set { _rotation = value; }
        }

        public Element Host
        {
            get { return _host; }
            set { _host = value; }
        }

        /// <summary>
        /// Leaves both orientation vectors null and Rotation at 0, so callers of this overload must
        /// set them afterwards or check before use.
        /// </summary>
        public SelectedElementsInfo(ElementId id, XYZ insertionPoint, Element host)
        {
            _id = id;
            _insertionPoint = insertionPoint;
            _host = host;
        }
        /// <summary>
        /// Sets every field without checks, so a null host or vector is stored as given.
        /// </summary>
        public SelectedElementsInfo(ElementId id, XYZ insertionPoint, Element host, XYZ facing, Double rotation, XYZ handOrientation)
        {
            _id = id;
            _insertionPoint = insertionPoint;
            _host = host;
            _facingOrientation = facing;
            _rotation = rotation;
            _handOrientation = handOrientation;
        }

        public XYZ InsertionPoint
        {
            get { return _insertionPoint; }
            set { _insertionPoint = value; }
        }

        public ElementId Id
        {
            get { return _id; }
            set { _id = value; }
        }

    }
}
