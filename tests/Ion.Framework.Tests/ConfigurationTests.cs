/*
 * Exercises the transactional configuration store against a real file. Values set inside a
 * TransactionScope reach IonFrameworkTests.xml once the scope completes, and an uncompleted scope
 * leaves both the stored values and the file as they were. Configuration keeps a shared document,
 * so tests clear that cache before reading when they need values loaded from disk. Each test
 * starts and ends with no file and no cache, and the iondata folder is removed afterwards only if
 * it was absent at the start. A small service whose only instance throws from Persist shows that
 * SaveProperties lets that failure out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Transactions;
using System.Xml;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Xunit;

namespace Ion.Framework.Tests
{
    /// <summary>
    /// A configuration type stored in iondata/database/IonFrameworkTests.xml.
    /// </summary>
    [XmlDataProvider("IonFrameworkTests.xml", "configuration.xsd")]
    public class TestConfiguration : Configuration
    {
        /// <summary>
        /// Passes the stored XML node straight to Configuration; this type adds only the file
        /// binding of its attribute.
        /// </summary>
        public TestConfiguration(XmlNode node)
            : base(node)
        {
        }
    }

    /// <summary>
    /// Writes configuration entries through a TransactionScope and reads them back from the file
    /// saved by TransactedXmlDocument.
    /// </summary>
    public class ConfigurationTests : IDisposable
    {
        /// <summary>
        /// The same key is passed to every create and retrieve call, so all of them address the
        /// same entries.
        /// </summary>
        private const string ServiceType = "Ion.Framework.Tests.TestService";
        private readonly string m_File;
        private readonly DirectoryInfo m_DataDirectory;
        /// <summary>
        /// Recorded before any test work, so Dispose deletes iondata only when the folder was
        /// absent at the start.
        /// </summary>
        private readonly bool m_DataDirectoryExisted;

        public ConfigurationTests()
        {
            // The data files live in <root>/iondata/database, root being two levels above the
            // test binaries; the folders are removed again when the test created them.
            m_DataDirectory = EnvironmentInfo.GetIonDataDirectory();
            m_DataDirectoryExisted = m_DataDirectory.Exists;
            m_File = Path.Combine(EnvironmentInfo.GetDatabaseDirectory().FullName, "IonFrameworkTests.xml");
            // Removes leftovers of an earlier aborted run, so each test starts from an empty file.
            Cleanup();
        }

        public void Dispose()
        {
            Cleanup();
            if (!m_DataDirectoryExisted)
            {
                try
                {
                    // The delete is recursive. An IOException, such as a file still in use, is
                    // ignored so Dispose does not fail the test.
                    m_DataDirectory.Delete(true);
                }
                catch (IOException)
                {
                }
            }
        }

        private void Cleanup()
        {
            // Both the cache and the file are reset, because reads may come from the cached
            // document or from the file.
            Configuration.ClearCache();
            if (File.Exists(m_File))
                File.Delete(m_File);
        }

        [Fact]
        public void CommittedEntryIsSavedAndReadBack()
        {
            using (TransactionScope scope = new TransactionScope())
            {
                Configuration config = Configuration.CreateNew("camera-1", ServiceType, typeof(TestConfiguration));
                Assert.IsType<TestConfiguration>(config);
                config["Brightness"] = 42;
                config["Name"] = "Front door";
                scope.Complete();
            }

            Assert.True(File.Exists(m_File));
            XmlDocument saved = new XmlDocument();
            saved.Load(m_File);
            // Entries are stored as /data/configuration elements keyed by uniqueId. Each has
            // configurationentry children holding the value as text and its CLR type name, Int32
            // for 42.
            XmlNode entry = saved.SelectSingleNode("/data/configuration[@uniqueId='camera-1']/configurationentry[@name='Brightness']");
            Assert.NotNull(entry);
            Assert.Equal("42", entry.InnerText);
            Assert.Equal("Int32", entry.Attributes["type"].Value);

            // Forget the shared document so the values come from the file.
            Configuration.ClearCache();
            Configuration read = Configuration.Retrieve("camera-1", ServiceType, typeof(TestConfiguration), false);
            Assert.NotNull(read);
            Assert.Equal(42, read["Brightness"]);
            Assert.Equal("Front door", read["Name"]);
            // A name that was never set reads as null rather than throwing.
            Assert.Null(read["Missing"]);
            // Exactly one configuration exists because Cleanup removed the file before the test.
            Assert.Single(Configuration.RetrieveList(ServiceType, typeof(TestConfiguration)));
        }

        [Fact]
        public void UncompletedScopeRestoresTheFile()
        {
            using (TransactionScope scope = new TransactionScope())
            {
                Configuration.CreateNew("camera-2", ServiceType, typeof(TestConfiguration))["Brightness"] = 10;
                scope.Complete();
            }

            Configuration config = Configuration.Retrieve("camera-2", ServiceType, typeof(TestConfiguration), false);
            bool aborted = false;
            // The handler is subscribed after the first commit, so only the second, abandoned
            // transaction can set the flag.
            TransactedXmlDocument.GetDataSource(typeof(TestConfiguration)).TransactionAborted += () => aborted = true;

            using (new TransactionScope())
            {
                // Enlisting ties the change to 99 to the ambient transaction; the new value is
                // visible inside the scope.
                config.Enlist(true);
                config["Brightness"] = 99;
                Assert.Equal(99, config["Brightness"]);
                // No Complete: the transaction rolls back.
            }

            // Disposing the scope without Complete aborts it: the event fires, a fresh Retrieve
            // shows 10, and the file still holds 10.
            Assert.True(aborted);
            Configuration again = Configuration.Retrieve("camera-2", ServiceType, typeof(TestConfiguration), false);
            Assert.Equal(10, again["Brightness"]);

            XmlDocument saved = new XmlDocument();
            saved.Load(m_File);
            Assert.Equal("10", saved.SelectSingleNode("/data/configuration[@uniqueId='camera-2']/configurationentry[@name='Brightness']").InnerText);
        }

        [Fact]
        public void EncryptedEntryIsStoredCipheredAndReadPlain()
        {
            Configuration config;
            using (TransactionScope scope = new TransactionScope())
            {
                config = Configuration.CreateNew("camera-3", ServiceType, typeof(TestConfiguration));
                config["Password"] = "secret";
                // The entry is marked encrypted after its value is set; the saved text must then
                // differ from the plain value.
                config.SetEncrypted("Password");
                scope.Complete();
            }

            Assert.True(config.IsEncrypted("Password"));
            Assert.False(config.IsEncrypted("Missing"));
            XmlDocument saved = new XmlDocument();
            saved.Load(m_File);
            Assert.NotEqual("secret", saved.SelectSingleNode("/data/configuration[@uniqueId='camera-3']/configurationentry[@name='Password']").InnerText);

            Configuration.ClearCache();
            // After ClearCache the value is read back from the file and returned deciphered.
            Assert.Equal("secret", Configuration.Retrieve("camera-3", ServiceType, typeof(TestConfiguration))["Password"]);
        }

        [Fact]
        public void ResetAndRefreshOfAConfigurationNotOnDiskYetReportNoAccess()
        {
            // The scope is never completed, so camera-4 exists only in memory.
            using (new TransactionScope())
            {
                Configuration config = Configuration.CreateNew("camera-4", ServiceType, typeof(TestConfiguration));
                config["Brightness"] = 7;
                PropertyNameList names = new PropertyNameList();
                names.AddPropertyName("Brightness");

                // Reset and Refresh each answer one description for the one requested name, with
                // status noaccess. The in-memory value 7 is left unchanged.
                Assert.Equal(AttributeStatus.noaccess, Assert.Single(config.Reset(names)).Status);
                Assert.Equal(AttributeStatus.noaccess, Assert.Single(config.Refresh(names)).Status);
                Assert.Equal(7, config["Brightness"]);
            }
        }

        [Fact]
        public void SaveOfAnInstanceThatCannotBePersistedFails()
        {
            // The IOException thrown by UnwritableInstance.Persist reaches the caller of
            // SaveProperties.
            Assert.Throws<IOException>(() => new UnwritableInstanceService().SaveProperties(null));
        }

        /// <summary>
        /// A service with one instance, which cannot be written to disk.
        /// </summary>
        private sealed class UnwritableInstanceService : BaseMultipleInstanceService<IDatabase>
        {
            public UnwritableInstanceService()
                : base("unwritable", false)
            {
                // Registers the one instance directly in the base dictionary under id 1.
                m_InstanceDictionaryUID[1] = new UnwritableInstance();
            }

            public override bool Validate()
            {
                return true;
            }
        }

        private sealed class UnwritableInstance : IDatabase
        {
            public List<PropertyDescription> Refresh(PropertyNameList propertyNames)
            {
                return new List<PropertyDescription>();
            }

            public List<PropertyDescription> Persist(PropertyNameList propertyNames)
            {
                // Persist always fails, as it would on a full disk.
                throw new IOException("No space left on device");
            }

            public void Export(StreamWriter writer, bool memory)
            {
            }
        }
    }
}
