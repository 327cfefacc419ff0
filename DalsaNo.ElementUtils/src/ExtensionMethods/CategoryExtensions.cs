using Autodesk.Revit.DB;

namespace DalsaNo.ElementUtils.ExtensionMethods
{
    /// <summary>The group a category is offered in: model, annotation or analytical model.</summary>
    public static class CategoryExtensions
    {
        public static bool IsModelElementCategory(this Category category) => category.CategoryType == CategoryType.Model;

        public static bool IsAnnotationCategory(this Category category) => category.CategoryType == CategoryType.Annotation;

        public static bool IsAnalyticalCategory(this Category category) => category.CategoryType == CategoryType.AnalyticalModel;
    }
}
