/*
 * One link in a chain of DataGrid column factories. When its CanConstruct predicate accepts a
 * parameter description, it builds a check-box column; otherwise it hands the parameter to Next.
 * The column binds to the row through a ParamInfoConverter built from the document container and
 * task executor. The binding mode comes from the injected provider.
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
    public class CheckBoxColumnChainedRule : IChainedFactory<DataGridColumn, IParamInfo>
    {
        private IValueProvider<IParamInfo, BindingMode> _bindingModeProvider;
        private IExecutor<Action> _taskExecutor;
        private DocumentContainer _docH;

        public Predicate<IParamInfo> CanConstruct { get; set; }
        public IChainedFactory<DataGridColumn, IParamInfo> Next { get; set; }

        public CheckBoxColumnChainedRule(DocumentContainer docH,
            IValueProvider<IParamInfo, BindingMode> bindingModeProvider,
            IExecutor<Action> taskExecutor)
        {
            _docH = docH;
            _bindingModeProvider = bindingModeProvider;
            _taskExecutor = taskExecutor;
        }

        public DataGridColumn Construct(IParamInfo pI)
        {
            // A null predicate counts as a rejection, so an unconfigured rule only forwards. If
            // Next is also null, the chain ends with null.
            if (CanConstruct != null && CanConstruct(pI))
            {
                return CreateColumn(pI);
            }
            return this.Next?.Construct(pI);
        }

        private DataGridColumn CreateColumn(IParamInfo pI)
        {
            DataGridCheckBoxColumn column = new DataGridCheckBoxColumn();
            // Path "." binds the whole row item, so the cell value depends entirely on
            // ParamInfoConverter, which receives pI as both Param and ConverterParameter. With
            // PropertyChanged, a toggle is pushed back at once when the mode is TwoWay.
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
            // The header is the IParamInfo object itself, not text, so what the header shows
            // depends on how the grid renders that object.
            column.Header = pI;
            // The bound path "." is the whole row, so sorting points at the row's ParameterValues
            // entry for this parameter instead. For a Uid of 42 this gives ParameterValues[42].
            column.SortMemberPath = $"ParameterValues[{pI.Uid}]";
            return column;
        }
    }
}
