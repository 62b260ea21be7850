/*
 * Registers an RSA crypto service, a token checker, a crypto helper and WinForms login and message
 * components with Autofac. The constructor arguments decide whether ICryptoService resolves to one
 * shared instance or a new one each time, and supply a callback run after activation.
 */
using System;
using Autofac;
using Autofac.Core;
using Evvetia.Crypto.Interfaces;
using Evvetia.Crypto.Rsa.Helpers;
using Evvetia.Crypto.UI;
using Evvetia.Crypto.WinForm.UI;
using Evvetia.Crypto.WinForm.UI.MessageWinForms;

namespace Evvetia.Crypto.Rsa.Module
{
    public class RsaModules : Autofac.Module
    {
        /// <summary>
        /// True makes every resolve of ICryptoService share one RsaCryptoService for the
        /// container's life; false creates a new one per resolve.
        /// </summary>
        private readonly bool _singleInstance;
        /// <summary>
        /// Optional; when null, the ?. calls below skip it and activation is not observed.
        /// </summary>
        private readonly Action<IActivatedEventArgs<RsaCryptoService>> _onActivating;

        public RsaModules(bool singleInstance = false, Action<IActivatedEventArgs<RsaCryptoService>> onActivating = null)
        {
            _singleInstance = singleInstance;
            _onActivating = onActivating;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // Crypto Helpers
              builder.RegisterType<CryptoHelper>()
                     .As<ICryptoHelper>();

            //Crypto Service
            if (_singleInstance)
            {
                // Under SingleInstance, OnActivated fires once, on the first resolve only.
                builder.RegisterType<RsaCryptoService>()
                    .As<ICryptoService>()
                    .SingleInstance()
                    .OnActivated(x =>
                    {
                        _onActivating?.Invoke(x);
                    })
                    ;
            }
            else
            {
                // Here the callback fires on every resolve.
                builder.RegisterType<RsaCryptoService>()
                    .As<ICryptoService>()
                    .OnActivated(x =>
                    {
                        _onActivating?.Invoke(x);
                    });
            }
            builder.RegisterType<RsaCheckTokenService>()
                 .As<ICheckTokenService>();

            //Forms Login Service
            builder.RegisterType<LogInFormService>()
                 .SingleInstance();

            //WinForms
            builder.RegisterType<LogInForm>()
                   .As<ILogin>();
            builder.RegisterType<LogInFormService>().SingleInstance();
            builder.RegisterType<CspMessageWinForms>()
                   .As<ICspMessage>();
            builder.RegisterType<LogInFormController>()
                    .As<ILogInFormCsp>();
        }
    }
}
