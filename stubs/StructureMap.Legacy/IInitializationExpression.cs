// Stands in for StructureMap 2.6's IInitializationExpression (the argument of
// ObjectFactory.Initialize); it hands each For<T>() on to a StructureMap 4.7.1 registry.
namespace StructureMap
{
    using StructureMap.Configuration.DSL.Expressions;

    public interface IInitializationExpression
    {
        CreatePluginFamilyExpression<TPluginType> For<TPluginType>();
    }

    internal class InitializationExpression : IInitializationExpression
    {
        private readonly ConfigurationExpression configuration;

        public InitializationExpression(ConfigurationExpression configuration)
        {
            this.configuration = configuration;
        }

        public CreatePluginFamilyExpression<TPluginType> For<TPluginType>()
        {
            return configuration.For<TPluginType>();
        }
    }
}
