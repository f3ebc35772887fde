using System.Collections.Generic;
using System.Resources;
using System.Security.Permissions;

using Ion.Framework.Core;
using Ion.Framework.Logging;

namespace Ion.Framework.Service
{
   /// <summary>
   /// Base service provider for providers
   /// </summary>
   public abstract class BaseServiceProvider : BaseService, IServicesProvider
   {
      /// <summary>
      /// The provider identifier is also the owner under which every listed service is registered.
      /// </summary>
      private string m_serviceProvider = string.Empty;

      public BaseServiceProvider(string serviceProvider)
      {
         m_serviceProvider = serviceProvider;
      }

      /// <summary>
      /// All services implemented by the different providers
      /// should call this method when being initialised
      /// </summary>
      public override bool Validate()
      {
         return true;
      }

      public string Identifier
      {
         get
         {
            return m_serviceProvider;
         }
      }

      /// <summary>
      /// Register all services
      /// </summary>
      public virtual void RegisterServices()
      {
      }

      /// <summary>
      /// Register only the named services (the service manager's minimal start brings up the
      /// essential ones this way); by default all of them.
      /// </summary>
      public virtual void RegisterServices(List<string> identifiers)
      {
         RegisterServices();
      }

      /// <summary>
      /// Unregister a specific service
      /// </summary>
      public virtual void UnregisterService(string identifier)
      {
      }

      /// <summary>
      /// Register a list of services
      /// </summary>
      protected void RegisterServices(List<IService> expectedServices)
      {
         // A null list registers nothing; an empty list reaches the loop and registers nothing
         // either.
         if (expectedServices == null)
         {
            return;
         }

         ServiceManager sm = ServiceManager.GetInstance();

         // Register all theses expectedServices.
         foreach (IService service in expectedServices)
         {
            // Services are registered in list order, each under this provider's identifier.
            sm.RegisterService(service, m_serviceProvider);
         }
      }
   }
}
