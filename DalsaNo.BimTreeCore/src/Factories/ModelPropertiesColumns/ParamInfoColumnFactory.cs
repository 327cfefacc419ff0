/*
 * Entry point for column creation: passes a parameter description to the head of a chained rule
 * set and returns the column that rule set produces.
 */
using DalsaNo.BimCore.Models.Parameters;
using DalsaNo.Common.ChainedRules.Interfaces;
using DalsaNo.Common.ValueProviders;
using DalsaNo.Common.ValueProviders.Interfaces;
using DalsaNo.ElementExtentions;
using DalsaNo.Repository.Data.Factory.Interfaces;
using System.Windows.Controls;

namespace DalsaNo.BimTreeCore.Factories.ModelPropertiesColumns
{
    public class ParamInfoColumnFactory : IFactory<DataGridColumn, IParamInfo>
    {
        private IChainedFactory<DataGridColumn, IParamInfo> _chainedColumnCreationRules;

        public ParamInfoColumnFactory(IChainedFactory<DataGridColumn, IParamInfo> chainedColumnCreationRules)
        {
            _chainedColumnCreationRules = chainedColumnCreationRules;
        }

        /// <summary>
        /// An exception thrown by any rule, a missing chain, and a parameter no rule accepts all
        /// come back as null. Callers must therefore read null as no column for this parameter.
        /// </summary>
        public DataGridColumn Construct(IParamInfo pI)
        {
            try
            {
                return _chainedColumnCreationRules?.Construct(pI);
            }
            catch
            {
                return null;
            }
        }
    }
}
