namespace DalsaNo.BimTreeCore.UI.Resources;

public partial class Styles {
}
