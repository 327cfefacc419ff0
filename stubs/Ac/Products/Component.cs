// Replacement for the maker's Ac.Products: one component (add-in) of an installed package.
namespace Ac.Products
{
    public class ComponentDefinition
    {
        public string Id { get; set; }
    }

    public class Component
    {
        public ComponentDefinition Definition { get; set; } = new ComponentDefinition();
        public string DisplayName { get; set; }
        public ParameterList Parameters { get; set; } = new ParameterList();
    }
}
