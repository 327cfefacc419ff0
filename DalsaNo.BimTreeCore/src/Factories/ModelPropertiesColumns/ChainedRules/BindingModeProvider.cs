using DalsaNo.BimCore.Enumerations;
using DalsaNo.BimCore.Models.Parameters;
using DalsaNo.Common.ValueProviders.Interfaces;
using System.Windows.Data;

namespace DalsaNo.BimTreeCore.Factories.ModelPropertiesColumns.ChainedRules
{
    public class BindingModeProvider : IValueProvider<IParamInfo, BindingMode>
    {
        /// <summary>
        /// TwoWay only when the display group is Column and the parameter is not read-only.
        /// Otherwise OneWay, so the cell never writes back. p.P must be non-null.
        /// </summary>
        public BindingMode Provide(IParamInfo p)
        {
            BindingMode bindingMode = BindingMode.OneWay;
            if (p.DisplayGroup == DisplayGroupType.Column && !p.P.IsReadOnly)
            {
                bindingMode = BindingMode.TwoWay;
            }
            return bindingMode;
        }
    }
}
