/*
 * Reads the station's StationInfo record from a lazily resolved datasource to expose its region
 * code, station code, authorization flag and reserve flag, and lets callers change the
 * authorization flag. Each getter fetches the record afresh, so the values always reflect what the
 * datasource holds at that moment. When no record exists, the codes read as 0 and the flags read
 * as false.
 */
using ClientConnectors.DataContracts.Federal;
using StationClient.Core.Core;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Services;
using StationClient.Core.DatabaseEntities;

namespace StationClient.Core.Utils
{
    /// <summary>
    /// Хелпер авторизации станции
    /// </summary>
    public class AuthorizationHelper : IAuthorizationHelper
    {
        private static IDatasourceService _datasource;

        /// <summary>
        /// Resolved from the Autofac container on first use and cached in a static field, so every
        /// instance of this helper shares one datasource.
        /// </summary>
        private static IDatasourceService Datasource
        {
            get
            {
                if (_datasource == null)
                {
                    _datasource = AutofacBuilder.Get<IDatasourceService>();
                }

                return _datasource;
            }
        }

        /// <summary>
        /// Код РЦОИ для формирования бланка регистрации
        /// </summary>
        public int RegionCode
        {
            get
            {
                var info = Datasource.Get<StationInfo>();

                return info == null ? 0 : info.RegionCode;
            }
        }

        /// <summary>
        /// Код ППЭ для формирования бланка регистрации
        /// </summary>
        public int StationCode
        {
            get
            {
                var info = Datasource.Get<StationInfo>();

                return info == null ? 0 :  info.StationCode;
            }
        }

        /// <summary>
        /// Авторизация
        /// </summary>
        public bool IsAuthorized
        {
            get
            {
                var info = Datasource.Get<StationInfo>();

                return info != null && info.IsAuthorized;
            }
            // Nothing happens when no record exists or the value is unchanged, so there is no save
            // and no notification in those cases. Otherwise the record is saved first, and then
            // OnAuthorizationChange is raised with the new value.
            set
            {
                var info = Datasource.Get<StationInfo>();
                if (info != null && info.IsAuthorized != value)
                {
                    info.IsAuthorized = value;
                    Datasource.Save(info);
                    AutofacBuilder.Get<IApplicationMessage>().OnAuthorizationChange(value);
                }
            }
        }

        /// <summary>
        /// Статус резерва
        /// </summary>
        public bool IsReserve
        {
            get
            {
                var info = Datasource.Get<StationInfo>();

                return info != null && info.IsReserve;
            }
        }
    }
}
