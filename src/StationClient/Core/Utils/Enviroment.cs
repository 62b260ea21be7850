/*
 * Supplies the station's working folders under the user's application-data directory, each inside
 * a subfolder named by StationName, which depends on the configured encryption type. Every folder
 * getter builds its path and creates the directory if it is missing, so callers always receive an
 * existing folder. Folder chooses between the PDF archive folder and the full-package store
 * according to the package type.
 */
using Evvetia.Common.AutofacImpl;
using System;
using System.IO;
using ClientConnectors.DataContracts.Federal;
using Evvetia.Common.Configurations;

namespace StationClient.Core.Utils
{
    public class Enviroment : IAutoRegystry
    {
        /// <summary>
        /// Директория для скачивания файлов без шифрования
        /// </summary>
        public virtual string DownloadFolder
        {
            get
            {
                // With an EGE configuration this yields ApplicationData\EGE_Station\Download.
                var expFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),StationName, "Download");

                if (!Directory.Exists(expFolder))
                {
                    Directory.CreateDirectory(expFolder);
                }

                return expFolder;
            }
        }

        /// <summary>
        /// The default FullPackageType value selects PackagesFolderStore; any other value selects
        /// PdfArchives.
        /// </summary>
        public string Folder(FullPackageType type)
        {
            return type != default(FullPackageType)
                ? PdfArchives
                : PackagesFolderStore;
        }
        /// <summary>
        /// Директория для сохранения распахованных пдф
        /// </summary>
        public string PdfArchives
        {
            get
            {
                var expFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), StationName, "PdfArchives");

                if (!Directory.Exists(expFolder))
                {
                    Directory.CreateDirectory(expFolder);
                }

                return expFolder;
            }
        }

        /// <summary>
        /// Директория для сохранения полных пакетов
        /// </summary>
        public virtual string PackagesFolderStore
        {
            get
            {
                // The subfolder here is FullPackages, while PackagesFolder below uses Packages, so
                // the two are separate directories.
                var expFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), StationName, "FullPackages");

                if (!Directory.Exists(expFolder))
                {
                    Directory.CreateDirectory(expFolder);
                }

                return expFolder;
            }
        }

        /// <summary>
        /// Директория для хранения полных пакетов
        /// </summary>
        public virtual string PackagesFolder
        {
            get
            {
                var expFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),StationName, "Packages");

                if (!Directory.Exists(expFolder))
                {
                    Directory.CreateDirectory(expFolder);
                }

                return expFolder;
            }
        }

        /// <summary>
        /// Oge2 encryption gives OGE2_Station, and every other type gives EGE_Station. Every folder
        /// path reads this on each access, so a configuration change alters all folder paths.
        /// </summary>
        public virtual string StationName
        {
            get 
            { 
                if(ConfigurationService.ConfigurationItem.EncryptionType == EncryptionType.Oge2)
                    return "OGE2_Station";
                return "EGE_Station";
            }
        }
    }
}
