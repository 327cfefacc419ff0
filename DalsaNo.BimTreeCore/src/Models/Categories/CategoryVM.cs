/*
 * Wraps a Revit Category as a list row for the category view models. Setting IsSelected publishes
 * a bool event and, when checked, the category id on the aggregator the owning view model assigns.
 * ElementsCount counts the category's elements on first read on a background task and raises a
 * change when done. Two wrappers are equal when their categories share an id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Threading;
using DalsaNo.BimCore.Events;
using DalsaNo.BimCore.Models.BimElement;
using DalsaNo.BimCore.Services.ElementProviders;
using DalsaNo.ElementCommonInformation.Property;
using DalsaNo.Utilities.Extensions;
using DalsaNo.Wpf.Extensions.Base;
using Autodesk.Revit.DB;
using Prism.Events;

namespace DalsaNo.BimTreeCore.Models.Categories
{
    public class CategoryVM : ElementPropertyVM, IEquatable<CategoryVM>
    {
        /// <summary>
        /// -1 means no count has been taken yet.
        /// </summary>
        private int _elementsCount = -1;
        private IEventAggregator _eventAggregator;
        private Category _cat;
        private bool _isSelected;
        private bool _countIsValid = false;

        public System.Windows.Threading.Dispatcher ParentDispatcher { get; set; }

        public CategoryVM()
        {
        }

        public IEventAggregator EventAggregator
        {
            get => _eventAggregator;
            set => _eventAggregator = value;
        }

        public Category Cat
        {
            get => _cat;
            set => _cat = value;
        }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // Events are published even when the value does not change, always the bool event
                // first and the id event only on check.
                SetProperty(ref _isSelected, value);
                _eventAggregator?.GetEvent<SelectionChangedEvent<bool>>()
                              .Publish(value);
                if (value)
                {
                    _eventAggregator?.GetEvent<SelectionChangedEvent<ElementId>>()
                                  .Publish(_cat?.Id ?? ElementId.InvalidElementId);
                }
            }
        }

        public string Name => _cat?.Name;

        /// <summary>
        /// Builds a new image from the category icon on every read.
        /// </summary>
        public ImageSource CategoryIcon => Cat.GetIcon().ToImageSource();

        /// <summary>
        /// The category id's integer value cast to the enum; INVALID when there is no category.
        /// </summary>
        public BuiltInCategory BiC => _cat is null
            ? BuiltInCategory.INVALID
            : (BuiltInCategory)_cat.Id.IntOrLong();

        public IIBimElementsByCategoriesProvider ElementsByCategoriesProvider { get; set; }

        public bool CountIsValid
        {
            get => _countIsValid;
            set => SetProperty(ref _countIsValid, value);
        }

        public int ElementsCount
        {
            get
            {
                // The first read starts the count and returns -1 right away; the finished count
                // raises a change so the binding reads again.
                if (_elementsCount == -1)
                    CountCategoryElements();
                return _elementsCount;
            }
            set => SetProperty(ref _elementsCount, value);
        }

        private async void CountCategoryElements()
        {
            try
            {
                // A missing provider or result gives 0; a missing category asks for category -1.
                await Task.Run(() => 
                _elementsCount = ElementsByCategoriesProvider?
                                .Provide(new List<BuiltInCategory>() { (BuiltInCategory)(_cat?.Id.IntOrLong() ?? -1) })?
                                .Count() ?? 0);
                CountIsValid = true;
            }
            catch (Exception)
            {
                // A failed count gives 0, not valid, so the reread below does not start it again.
                _elementsCount = 0;
            }
            // Raised after both success and failure so the view rereads the final value.
            OnPropertyChanged(nameof(ElementsCount));
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as CategoryVM);
        }

        public bool Equals(CategoryVM other)
        {
            // Compares category ids so wrappers for the same category match, in step with
            // GetHashCode.
            return Cat.Id == other?.Cat?.Id;
        }

        public override int GetHashCode()
        {
            // Hashes the same id Equals compares, so equal wrappers give equal hashes.
            return Cat.Id.GetHashCode();
        }
    }
}
