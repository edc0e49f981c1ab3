// Stands in for StructureMap 2.6's static ObjectFactory; it hands on to a
// StructureMap 4.7.1 Container, replaced by each call to Initialize.
namespace StructureMap
{
    using System;

    public static class ObjectFactory
    {
        private static volatile Container container = new Container();

        public static void Initialize(Action<IInitializationExpression> action)
        {
            container = new Container(x => action(new InitializationExpression(x)));
        }

        public static object GetInstance(Type pluginType)
        {
            return container.GetInstance(pluginType);
        }

        public static T GetInstance<T>()
        {
            return container.GetInstance<T>();
        }

        public static string WhatDoIHave()
        {
            return container.WhatDoIHave();
        }
    }
}
