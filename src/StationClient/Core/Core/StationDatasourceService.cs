/*
 * Opens the station's embedded db4o database as soon as the service is constructed. The database
 * lives in a per-station folder under the user's application data, with one file per version
 * string. The configuration enables transparent activation and an update depth of 3, and once the
 * file is open the Hash and Key fields of FileTransferInfo are indexed. Any failure during setup
 * is logged and rethrown, so the constructor fails with it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DataSource;
using Db4objects.Db4o;
using Db4objects.Db4o.TA;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.Services;
using StationClient.Core.DatabaseEntities;
using StationClient.Core.Utils;

namespace StationClient.Core.Core
{
    public class StationDatasourceService : DatasourceService, IStationDatasourceService
    {
        private readonly string _version;
        private Enviroment _enviroment;
        private readonly ILogger _logger;

        public StationDatasourceService(string version, Enviroment enviroment, ILogger logger)
        {
            _version = version;
            _enviroment = enviroment;
            _logger = logger;
            // Runs after the fields are set because InitializeDbFile reads _enviroment for the
            // folder name.
            DatasourceInit();
        }

        private void DatasourceInit()
        {
            try
            {
                _dbFile = InitializeDbFile(_version);
                var configuration = Db4oEmbedded.NewConfiguration();
                configuration.Common.Add(new TransparentActivationSupport());
                configuration.Common.UpdateDepth = 3;
                PreInitialize();
                if (File.Exists(_dbFile))
                {
                    db = Db4oEmbedded.OpenFile(configuration, _dbFile);
                }
                else
                {
                    db = Db4oEmbedded.OpenFile(configuration, _dbFile);
                }

                // Indexes are applied through the open container's extended configuration, so db
                // must already be open at this point.
                var indexes = Indexes();
                if (indexes != null)
                {
                    foreach (var p in indexes)
                    {
                        db.Ext().Configure().ObjectClass(p.Key).ObjectField(p.Value).Indexed(true);
                    }
                }

            }
            catch (Exception e)
            {
                _logger.Error(e, true);
                throw e;
            }
        }

        protected override KeyValuePair<Type, string>[] Indexes()
        {
            return new List<KeyValuePair<Type, string>>
                {
                    new KeyValuePair<Type, string>(typeof (FileTransferInfo), "Hash"),
                    new KeyValuePair<Type, string>(typeof (FileTransferInfo), "Key")
                }.ToArray();
        }

        /// <inheritdoc/>
        public override string InitializeDbFile(string version)
        {
            // For station name S1 and version string v3 this gives the folder S1 under application
            // data and a file path ending in S1/v3; the folder is created if it is absent.
            var directory = new DirectoryInfo(string.Format("{0}/{1}/", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), _enviroment.StationName));
            if (!directory.Exists)
            {
                directory.Create();
            }
            return Path.Combine(directory.FullName, version);
        }

        /// <summary>
        /// Forwards to the base Initialize; being declared new, it hides the base member rather
        /// than overriding it.
        /// </summary>
        public new void Initialize<T>(IEnumerable<T> items) where T : DatasourceEnity
        {
            base.Initialize(items);
        }
    }
}
