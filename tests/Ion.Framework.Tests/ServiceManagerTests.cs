/*
 * Exercises the service framework end to end with a small service. A provider registered with the
 * ServiceManager singleton hands it a service, whose InitializeDatabase writes
 * FrameworkTestService.xml from a resource and loads the configuration before Initialize runs. The
 * service's Greeting property reads and writes that configuration. The manager finds the service
 * by identifier and by interface, and finds the property by its component property name. Because
 * the manager and the configuration cache are process-wide, each test instance clears the cache
 * and deletes the file when it is built, and again on Dispose after unregistering both names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Xml;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Xunit;

// The tests share the singletons (service manager, product manager) and the data folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ion.Framework.Tests
{
    /// <summary>
    /// Same file name that CreateDatabase writes and that the test reloads through m_File, so the
    /// saved greeting can be checked there.
    /// </summary>
    [XmlDataProvider("FrameworkTestService.xml", "configuration.xsd")]
    public class FrameworkTestConfiguration : Configuration
    {
        public FrameworkTestConfiguration(ConfigurationCreateInfo info)
            : base(info)
        {
            // The test expects Volume to read 7 after Retrieve, so changing this default breaks
            // it.
            GenericConfigurationGuard<int>("Volume", 7);
        }
    }

    public interface IFrameworkTestService
    {
        string Greeting { get; }
    }

    /// <summary>
    /// A service as the service parts write them: published under a component name, database
    /// created from its resource in InitializeDatabase().
    /// </summary>
    [ServiceIdentifier("FrameworkTestService")]
    public class FrameworkTestService : BaseService, IFrameworkTestService
    {
        public FrameworkTestService()
            : base("frameworktest", true)
        {
            AddPropertyRegInfo("Greeting");
        }

        /// <summary>
        /// Filled in Initialize so the test can prove the configuration already held the resource's
        /// greeting at that point.
        /// </summary>
        public string GreetingAtInitialize { get; private set; }

        public Configuration TestConfiguration
        {
            // Gives tests the raw entries, such as Volume, that no property exposes.
            get { return m_Configuration; }
        }

        public override bool InitializeDatabase()
        {
            CreateDatabase("FrameworkTestService.xml", "FrameworkTestService", new ResourceManager("Ion.Framework.Tests.TestResources", GetType().Assembly));
            m_Configuration = Configuration.Retrieve("FrameworkTestService", GetType().Name, typeof(FrameworkTestConfiguration));
            // False when Retrieve finds no configuration under these names.
            return m_Configuration != null;
        }

        public override bool Initialize()
        {
            // Read before base.Initialize; m_Configuration must already be set by
            // InitializeDatabase, or the getter fails on null.
            GreetingAtInitialize = Greeting;
            return base.Initialize();
        }

        /// <summary>
        /// The test looks this up as frameworktest.greeting, with the name given to the base
        /// constructor in place of #, and checks ReadAccess 4.
        /// </summary>
        [Property(ComponentAttributeName = "#.greeting", ReadAccess = 4, WriteAccess = 16, HttpServiceName = "system", ServiceName = "FrameworkTestService")]
        public string Greeting
        {
            get { return (string)m_Configuration["Greeting"]; }
            set { m_Configuration["Greeting"] = value; }
        }

        public override bool Validate()
        {
            return true;
        }
    }

    [ServiceIdentifier("FrameworkTestServicesProvider")]
    public class FrameworkTestServicesProvider : BaseServiceProvider
    {
        public FrameworkTestServicesProvider()
            : base("FrameworkTestServicesProvider")
        {
        }

        public override void RegisterServices()
        {
            RegisterServices(new List<IService> { new FrameworkTestService() });
        }
    }

    public class ServiceManagerTests : IDisposable
    {
        /// <summary>
        /// The file InitializeDatabase creates in the database directory; Cleanup deletes it.
        /// </summary>
        private readonly string m_File = Path.Combine(EnvironmentInfo.GetDatabaseDirectory().FullName, "FrameworkTestService.xml");

        public ServiceManagerTests()
        {
            Cleanup();
        }

        public void Dispose()
        {
            // Both names are taken off the singleton so the next test can register them afresh.
            ServiceManager sm = ServiceManager.GetInstance();
            sm.UnregisterService("FrameworkTestService", true, true);
            sm.UnregisterService("FrameworkTestServicesProvider", true, true);
            Cleanup();
        }

        private void Cleanup()
        {
            // The cache is cleared first so no configuration loaded by an earlier test outlives
            // its deleted file.
            Configuration.ClearCache();
            if (File.Exists(m_File))
                File.Delete(m_File);
        }

        [Fact]
        public void ServiceOfProviderIsInitializedWithItsConfigurationAndPublished()
        {
            ServiceManager sm = ServiceManager.GetInstance();
            FrameworkTestServicesProvider provider = new FrameworkTestServicesProvider();
            // The provider goes into the manager first, then RegisterServices hands it the
            // service.
            sm.RegisterService(provider, string.Empty);
            provider.RegisterServices();

            // Found by identifier and by the interface it implements.
            FrameworkTestService service = sm.GetService("FrameworkTestService") as FrameworkTestService;
            Assert.NotNull(service);
            Assert.Same(service, sm.GetService<IFrameworkTestService>());

            // The database was written from the resource before Initialize ran, and the guard of
            // the configuration type added its default.
            Assert.Equal("hello", service.GreetingAtInitialize);
            Assert.Equal(7, Convert.ToInt32(service.TestConfiguration["Volume"]));

            // The attribute is registered under the service's component name, with its roles.
            PropertyDescription description = sm.GetPropertyDescription("frameworktest.greeting");
            Assert.Equal("hello", description.Value);
            Assert.Equal(4, description.PropertyAttribute.ReadAccess);
            Assert.Null(sm.GetPropertyDescription("frameworktest.unknown"));

            // Writing through the manager sets the property and saves the service's file.
            description.Value = "bonjour";
            sm.SetAndSaveProperties(new[] { description });
            Assert.Equal("bonjour", sm.GetPropertyDescription("frameworktest.greeting").Value);
            XmlDocument saved = new XmlDocument();
            saved.Load(m_File);
            // The saved file keeps each entry as a configurationentry element keyed by its name
            // attribute.
            Assert.Equal("bonjour", saved.SelectSingleNode("/data/configuration/configurationentry[@name='Greeting']").InnerText);
        }

        /// <summary>
        /// A name the service does not know is described without an attribute: no possible
        /// values, the default separator and no unit.
        /// </summary>
        [Fact]
        public void UnknownPropertyIsDescribedWithoutPossibleValuesOrUnit()
        {
            PropertyNameList names = new PropertyNameList();
            names.AddPropertyName("Unknown", "frameworktest.unknown");
            // This service never ran InitializeDatabase; an unknown name still yields exactly one
            // description.
            PropertyDescription description = Assert.Single(new FrameworkTestService().GetProperties(names, true));
            Assert.Equal(AttributeStatus.unknown, description.Status);
            Assert.Equal(string.Empty, description.PossibleValues);
            Assert.Equal(',', description.PossibleValueSeparator);
            Assert.Equal(string.Empty, description.MeasuringUnit);
        }
    }
}
