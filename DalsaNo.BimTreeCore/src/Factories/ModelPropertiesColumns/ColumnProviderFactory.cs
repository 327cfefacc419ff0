/*
 * Builds the column factory for parameter columns: a ParamInfoColumnFactory wrapping a fixed chain
 * of rules tried in order. Eight ComboBox rules each match one built-in parameter id and offer the
 * values of a Revit enum. After them come a check-box rule for Yes/No parameters and a text rule
 * for anything with a non-null P. One BindingModeProvider and the given document container and
 * task executor are shared by every rule.
 */
using DalsaNo.BimCore.Models.Parameters;
using DalsaNo.BimTreeCore.Factories.ModelPropertiesColumns.ChainedRules;
using DalsaNo.Common.Excecutors.Interfaces;
using DalsaNo.Common.ValueProviders.Interfaces;
using DalsaNo.ElementExtentions;
using DalsaNo.Repository.Data.Factory.Interfaces;
using System;
using System.Windows.Controls;
using System.Windows.Data;

namespace DalsaNo.BimTreeCore.Factories.ModelPropertiesColumns
{
    public class ColumnProviderFactory : IFactory<IFactory<DataGridColumn, IParamInfo>>
    {
        private IValueProvider<IParamInfo, BindingMode> _bindingModeProvider;
        private IExecutor<Action> _taskExecutor;
        private DocumentContainer _docH;

        public ColumnProviderFactory(DocumentContainer docH, IExecutor<Action> taskExecutor)
        {
            _docH = docH;
            // BindingModeProvider holds no state, so one instance serves every rule in the chain.
            _bindingModeProvider = new BindingModeProvider();
            _taskExecutor = taskExecutor;
        }


        /// <summary>
        /// Each call builds a fresh chain, so every factory returned has its own ComboBox rules and
        /// therefore its own enum value caches.
        /// </summary>
        public IFactory<DataGridColumn, IParamInfo> Construct()
        {
            // Order matters, because the first rule whose predicate accepts wins. Specific ids are
            // checked before the type checks. For example, a parameter whose BiP casts to -1152362
            // stops at the third rule with YJustification values, even if it would also pass a
            // later check. A Yes/No parameter not matched by id gets a check box. Any other
            // parameter with a non-null P gets a text column. One that is neither falls off the
            // end and yields null.
            return new ParamInfoColumnFactory(
                new ComboBoxChainedRule(_docH, typeof(Autodesk.Revit.DB.WallFunction), _bindingModeProvider, _taskExecutor)
                {
                    CanConstruct = pI => (int)pI.BiP == -1001006,

                    Next = new ComboBoxChainedRule(_docH, typeof(Autodesk.Revit.DB.Structure.YZJustificationOption),
                        _bindingModeProvider, _taskExecutor)
                    {
                        CanConstruct = pI => (int)pI.BiP == -1152361,

                        Next = new ComboBoxChainedRule(_docH, typeof(Autodesk.Revit.DB.Structure.YJustification),
                            _bindingModeProvider, _taskExecutor)
                        {
                            CanConstruct = pI => (int)pI.BiP == -1152362,

                            Next = new ComboBoxChainedRule(_docH, typeof(Autodesk.Revit.DB.Structure.ZJustification),
                                _bindingModeProvider, _taskExecutor)
                            {
                                CanConstruct = pI => (int)pI.BiP == -1152364,

                                Next = new ComboBoxChainedRule(_docH, typeof(Autodesk.Revit.DB.ViewDiscipline),
                                _bindingModeProvider, _taskExecutor)
                                {
                                    CanConstruct = pI => (int)pI.BiP == -1005163,

                                    Next = new ComboBoxChainedRule(_docH, typeof(Autodesk.Revit.DB.StickSymbolLocation),
                                    _bindingModeProvider, _taskExecutor)
                                    {
                                        CanConstruct = pI => (int)pI.BiP == -1001503,

                                        Next = new ComboBoxChainedRule(_docH, typeof(Autodesk.Revit.DB.Structure.StructuralInstanceUsage),
                                           _bindingModeProvider, _taskExecutor)
                                        {
                                            CanConstruct = pI => (int)pI.BiP == -1001381,

                                            Next = new ComboBoxChainedRule(_docH, typeof(Autodesk.Revit.DB.Structure.StructuralWallUsage),
                                            _bindingModeProvider, _taskExecutor)
                                            {
                                                CanConstruct = pI => (int)pI.BiP == -1001119,

                                                Next = new CheckBoxColumnChainedRule(_docH, _bindingModeProvider, _taskExecutor)
                                                {
                                                    CanConstruct = pI => pI.Type == Autodesk.Revit.DB.SpecTypeId.Boolean.YesNo,
                                                    Next = new TextColumnChainedRule(_docH, _bindingModeProvider, _taskExecutor)
                                                    {
                                                        CanConstruct = pI => pI?.P != null
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            );
        }
    }
}
