// Stand-in for Autofac.Integration.Wcf (package Autofac.Wcf): only UseWcfSafeRelease. Not the real library.
using System;
using System.ServiceModel;
using Autofac.Builder;

namespace Autofac.Integration.Wcf
{
    /// <summary>
    /// Registration extensions for WCF client channels.
    /// </summary>
    public static class RegistrationExtensions
    {
        /// <summary>
        /// The container no longer disposes the channel (Dispose throws on a faulted channel); on release
        /// it is closed, or aborted when it is faulted or closing fails.
        /// </summary>
        public static IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle> UseWcfSafeRelease<TLimit, TActivatorData, TRegistrationStyle>(
            this IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle> registration)
        {
            if (registration == null)
            {
                throw new ArgumentNullException(nameof(registration));
            }
            return registration.OnRelease(instance => SafeRelease(instance as ICommunicationObject));
        }

        private static void SafeRelease(ICommunicationObject channel)
        {
            if (channel == null)
            {
                return;
            }
            if (channel.State == CommunicationState.Faulted)
            {
                channel.Abort();
                return;
            }
            try
            {
                channel.Close();
            }
            catch (Exception)
            {
                channel.Abort();
            }
        }
    }
}
