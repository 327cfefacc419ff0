/*
 * Chain link that builds a DataGrid text column for parameters its CanConstruct predicate accepts
 * and forwards anything else to Next. In the chain assembled by ColumnProviderFactory it is the
 * final link. The cell binds the whole row through a ParamInfoConverter, and the injected provider
 * chooses the binding mode.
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
    public class TextColumnChainedRule : IChainedFactory<DataGridColumn, IParamInfo>
    {
        private IValueProvider<IParamInfo, BindingMode> _bindingModeProvider;
        private IExecutor<Action> _taskExecutor;
        private DocumentContainer _docH;

        public Predicate<IParamInfo> CanConstruct { get; set; }
        public IChainedFactory<DataGridColumn, IParamInfo> Next { get; set; }

        public TextColumnChainedRule(DocumentContainer docH,
            IValueProvider<IParamInfo, BindingMode> bindingModeProvider,
            IExecutor<Action> taskExecutor)
        {
            _docH = docH;
            _bindingModeProvider = bindingModeProvider;
            _taskExecutor = taskExecutor;
        }

        public DataGridColumn Construct(IParamInfo pI)
        {
            // With no predicate set, or one that rejects, the parameter is forwarded. A null Next
            // yields null.
            if (CanConstruct != null && CanConstruct(pI))
            {
                return CreateColumn(pI);
            }
            return this.Next?.Construct(pI);
        }

        private DataGridColumn CreateColumn(IParamInfo pI)
        {
            DataGridTextColumn column = new DataGridTextColumn();
            // UpdateSourceTrigger.PropertyChanged writes each edit back through the converter as
            // it happens when the mode is TwoWay, instead of waiting for the cell to lose focus.
            Binding valueBinding = new Binding
            {
                ConverterParameter = pI,
                Converter = new ParamInfoConverter(_docH, _taskExecutor) { Param = pI },
                Path = new PropertyPath("."),
                Mode = _bindingModeProvider.Provide(pI),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                NotifyOnSourceUpdated = true,
                NotifyOnTargetUpdated = true,
            };

            column.Binding = valueBinding;
            column.Header = pI;
            // Sort key is the row's ParameterValues entry for this parameter's Uid, matching the
            // other column rules.
            column.SortMemberPath = $"ParameterValues[{pI.Uid}]";
            return column;
        }
    }
}
