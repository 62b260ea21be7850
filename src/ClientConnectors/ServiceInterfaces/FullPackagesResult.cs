/*
 * Generic data contract that wraps a return value with a FullPackageResult status. The constructor
 * sets OK, so OK(value) only assigns the value. Error(status) overwrites the status and leaves the
 * value at default.
 */
using System.Runtime.Serialization;
using Evvetia.Common.Infrastructure.Enums.FederalCommon;

namespace ClientConnectors.ServiceInterfaces
{
    [DataContract]
    public class FullPackagesResult<T>
    {
        public FullPackagesResult()
        {
            ErrorType = FullPackageResult.OK;
        }

        /// <summary>
        /// Возвращаемое значение
        /// </summary>
        [DataMember]
        public T ReturnValue { get; set; }

        [DataMember]
        public FullPackageResult ErrorType { get; set; }

        public static FullPackagesResult<T> Error(FullPackageResult status)
        {
            // For a reference T the value is null, and for int it is 0. Callers must therefore
            // check ErrorType rather than the value.
            return new FullPackagesResult<T>
            {
                ErrorType = status,
                ReturnValue = default(T)
            };
        }

        public static FullPackagesResult<T> OK(T value)
        {
            return new FullPackagesResult<T>
            {
                ReturnValue = value
            };
        }
    }
}
