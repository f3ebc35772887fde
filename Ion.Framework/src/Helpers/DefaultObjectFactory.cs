/*
 * Creates instances of one type by reflection, passing the same constructor arguments each time,
 * and disposes released objects that implement IDisposable.
 */
using System;

namespace Ion.Framework.Helpers
{
	public class DefaultObjectFactory : IObjectFactory
	{
		private Type objectType;
		private object[] constructorParameters;

		public DefaultObjectFactory(Type objectType, object[] constructorParameters)
		{
			if (objectType == null)
			{
				throw new ArgumentNullException("objectType", "objectType is null");
			}

			this.objectType = objectType;
			this.constructorParameters = constructorParameters;
		}

		public Type ObjectType
		{
			get
			{
				return objectType;
			}
		}

		public object[] ConstructorParameters
		{
			get
			{
				return constructorParameters;
			}
		}

		public object CreateObject()
		{
			// Activator chooses the constructor whose parameters match the argument types; a null
			// array selects the parameterless constructor.
			return Activator.CreateInstance(objectType, constructorParameters);
		}

		public void ReleaseObject(object obj)
		{
			if (obj is IDisposable)
			{
				((IDisposable)obj).Dispose();
			}
		}
	}
}
