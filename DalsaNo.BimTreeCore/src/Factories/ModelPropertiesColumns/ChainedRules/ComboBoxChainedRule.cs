/*
 * Chain link that, for an accepted parameter, builds a template column whose cell is a ComboBox
 * listing every value of one enum type; other parameters pass to Next. The selected item is bound
 * to the row through a ParamInfoConverter flagged as an enum converter. That same converter
 * instance also handles the ComboBox SelectionChanged event. The enum values are read once per
 * rule instance and reused for every column it creates.
 */
using DalsaNo.BimCore.Models.Parameters;
using DalsaNo.BimTreeCore.Converters;
using DalsaNo.Common.ChainedRules.Interfaces;
using DalsaNo.Common.Excecutors.Interfaces;
using DalsaNo.Common.ValueProviders.Interfaces;
using DalsaNo.ElementExtentions;
using DalsaNo.Repository.Data.Factory.Interfaces;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace DalsaNo.BimTreeCore.Factories.ModelPropertiesColumns.ChainedRules
{
    public class ComboBoxChainedRule : IChainedFactory<DataGridColumn, IParamInfo>
    {
        private Type _enumType;
        /// <summary>
        /// Cache filled lazily by GetValues. It stays null until the first column is built.
        /// </summary>
        private Array _enumValues;
        private IValueProvider<IParamInfo, BindingMode> _bindingModeProvider;
        private IExecutor<Action> _taskExecutor;
        private DocumentContainer _docH;

        public Predicate<IParamInfo> CanConstruct { get; set; }
        public IChainedFactory<DataGridColumn, IParamInfo> Next { get; set; }

        public ComboBoxChainedRule(DocumentContainer docH,
            Type enumType,
            IValueProvider<IParamInfo, BindingMode> bindingModeProvider,
            IExecutor<Action> taskExecutor)
        {
            _docH = docH;
            _enumType = enumType;
            _bindingModeProvider = bindingModeProvider;
            _taskExecutor = taskExecutor;
        }

        public DataGridColumn Construct(IParamInfo pI)
        {
            if (CanConstruct(pI))
            {
                return CreateColumn(pI);
            }
            return this.Next?.Construct(pI);
        }

        private DataGridColumn CreateColumn(IParamInfo pI)
        {
            DataGridTemplateColumn column = new DataGridTemplateColumn();
            DataTemplate cellTemplate = new DataTemplate();
            // Every cell instantiated from this template gets its own ComboBox. All of them share
            // the one cached enum array as items and the one converter instance created below.
            FrameworkElementFactory comboBox = new FrameworkElementFactory(typeof(ComboBox));
            Binding itemsSourceBinding = new Binding { Source = GetValues() };
            comboBox.SetBinding(ComboBox.ItemsSourceProperty, itemsSourceBinding);
            ParamInfoConverter valueConverter = new ParamInfoConverter(_docH, _taskExecutor) { Param = pI, IsEnumConverter = true };
            // The handler is attached to each ComboBox the template creates, so a selection change
            // in any row reaches the same converter that supplies the selected item.
            comboBox.AddHandler(ComboBox.SelectionChangedEvent,
                new SelectionChangedEventHandler(valueConverter.ComboboxSelectionChanged));

            Binding valueBinding = new Binding
            {
                ConverterParameter = pI,
                Converter = valueConverter,
                Path = new PropertyPath("."),
                Mode = _bindingModeProvider.Provide(pI),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                NotifyOnSourceUpdated = true,
                NotifyOnTargetUpdated = true,
            };
            comboBox.SetBinding(ComboBox.SelectedItemProperty, valueBinding);
            cellTemplate.VisualTree = comboBox;

            column.CellTemplate = cellTemplate;
            column.Header = pI;
            // Same sort key as the other rules: the row's ParameterValues entry for this
            // parameter's Uid.
            column.SortMemberPath = $"ParameterValues[{pI.Uid}]";
            return column;
        }

        /// <summary>
        /// Returns the cached array on repeat calls. GetEnumValues throws if _enumType is not an
        /// enum type; when the column is built through ParamInfoColumnFactory, its catch turns that
        /// into a null column.
        /// </summary>
        private Array GetValues()
        {
            if (_enumValues != null)
                return _enumValues;

            _enumValues = _enumType.GetEnumValues();
            return _enumValues;
        }
    }
}
