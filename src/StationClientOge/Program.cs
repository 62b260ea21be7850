/*
 * Sets up and starts the OGE edition of the station client. Main fixes the exam configuration,
 * runs the configurator, sets up AutoMapper, and attaches the container registrations. It then
 * initializes Autofac and runs the main form until it closes. RegistryIoc only subscribes a
 * handler to AutofacBuilder.OnInit, so these registrations take effect when that event fires, not
 * when RegistryIoc returns.
 */
namespace StationClientOge;

using System;
using System.Windows.Forms;
using Autofac;
using AutoMapper;
using ClientConnectors.Connectors;
using ClientConnectors.DataContracts.Federal;
using StationClient.Core;
using StationClient.Core.CheckConnectors;
using StationClient.Core.Connectors;
using StationClient.Core.DatabaseEntities;
using StationClient.Core.MVP.Interfaces;
using StationClient.Core.MVP.Interfaces.Settings;
using StationClient.Core.UIManagers;
using FP.UrlManagement;
using StationClient.Infrastructure;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.CommonConstants;
using Evvetia.Common.Configurations;
using Evvetia.Common.Services;
using Evvetia.Crypto.Rsa;
using Evvetia.Crypto.Rsa.Module;
using Evvetia.DataTransfer.HttpBindings;
using Evvetia.Serializer.Serializer;
using Evvetia.Serializer.Serializer.SerializeFormatters;
using Scheduler;
using Scheduler.Core;
using Scheduler.Core.Enums;
using Scheduler.Oge;
using Services;
using StationClient.Core.Services;
using View;
using StationClient.Core.MVP.Presenters.UploadKey;
using StationClient.Core.MVP.Views.UploadKey;
using StationClient.Core.MVP.Interfaces.UploadKey;
using StationClient.Core.MVP.Views.Settings;

internal static class Program
{
  /// <summary>
  /// The main entry point for the application.
  /// </summary>
  [STAThread]
  private static void Main()
  {
    ConfigurationService.ConfigurationItem = new ConfigurationItem
    {
      EncryptionType = EncryptionType.ПоФайлу,
      UiType         = UiTechnology.Ogepep,
      ExamType       = ExamType.Oge,
    };

    // When configuration fails, Main returns before mapping, registration or any window is
    // created.
    if (!Configurator.Configure())
    {
      return;
    }

    //инициализация AutoMapper
    Mapper.Initialize(cnf =>
    {
      cnf.CreateMap<AuditoriumExamsDto, AuditoriumExam>();
      // Protocol is always Https. Url prefers FullPackageUrl and falls back to FederalAdress only
      // when it is null, so settings with FullPackageUrl null and FederalAdress set map to the
      // federal address.
      cnf.CreateMap<SettingsStation, EndpointAddressArgument>()
         .ForMember(arg => arg.Protocol, o => { o.MapFrom(f => HttpProtocol.Https); })
         .ForMember(arg => arg.Url, o => { o.MapFrom(f => f.FullPackageUrl ?? f.FederalAdress); })
         .ForMember(arg => arg.UseProxy, o => o.MapFrom(f => f.UseProxy))
         .ForMember(arg => arg.ProxyLogin, o => o.MapFrom(f => f.ProxyLogin))
         .ForMember(arg => arg.ProxyPassword, o => o.MapFrom(f => f.ProxyPassword));
    });

    Registrations.RegistrModules();

    //регистрация всех используемых классах в IoC
    RegistryIoc();

    Configurator.AutofacInit();

    Application.Run(MainForm.Instance);

    // The exit handler has stopped the loops. A return from Main would, under Mono, abort their
    // threads and wait out their finally blocks (a poll interval), the window frozen meanwhile.
    Environment.Exit(0);
  }


  /// <summary>
  /// Регистрация всех используемых классах в IoC.
  /// </summary>
  private static void RegistryIoc()
  {
    // The handler must be attached before Configurator.AutofacInit on the next lines, or none of
    // these types would be in the container.
    AutofacBuilder.OnInit += (builder =>
    {
      StationClient.Core.Properties.Resources.ResourceManager = Properties.Resources.ResourceManager;
      //Регистрируем класс проверки подключения к рцои
      builder.RegisterType<RegionCheckConnector>().As<IRegionCheckConnector>().SingleInstance();
      builder.RegisterType<SettingsOgeView>().As<ISettingsView>().SingleInstance();
      builder.RegisterType<RcoiConnectionCheckerOge>().As<IRcoiConnectionChecker>().SingleInstance();
      builder.RegisterType<MainControl>().As<IMainControl>().SingleInstance();
      // Without SingleInstance, Autofac gives each resolve a fresh URL manager.
      builder.RegisterType<FP.UrlManagement.OgeUrlManager>().As<FP.UrlManagement.IUrlManager>();
      builder.RegisterType<OgeUIManager>().SingleInstance().As<IUIManager>();

      builder.RegisterModule(new RsaModules(true, x =>
      {
        // Settings are read when the RSA instance is activated; if none are stored, the token
        // passed on is null.
        var settings = x.Context.Resolve<IDatasourceService>().Get<SettingsStation>();
        // The guard keeps a later activation from reloading an already loaded container.
        if (!x.Instance.IsContainerLoaded)
        {
          x.Instance.LoadContainer(settings?.OgeToken);
        }
      }));

      builder.RegisterType<OgeConstants>().As<ICommonConstants>().SingleInstance();

      builder.RegisterType<SerializeFormatterOge>().As<ISerializeFormatter>().SingleInstance();
      builder.RegisterType<CryptoSerializer>().As<IBSerializer>().SingleInstance();
      builder.RegisterType<PasswordPresenter>().As<IPasswordPresenter>();
      // Only this view receives the "KEY_PASS_OGE" prefix; the presenter is registered without
      // parameters.
      builder.RegisterType<PasswordView>().As<IPasswordView>().WithParameter("prefix", "KEY_PASS_OGE");

      RegistrySchedulerOge(builder);
    });
  }

  /// <summary>
  /// Регистрация Schedule для экзамена ОГЭ.
  /// </summary>
  /// <param name="builder">Объект для регистрации зависимостей в IOC контейнере</param>
  private static void RegistrySchedulerOge(ContainerBuilder builder)
  {
    builder.RegisterType<ExamSourceOge>().As<IExamSource>();
    builder.RegisterType<RegionSourceOge>().As<IRegionSource>();
    builder.RegisterType<SubjectSourceOge>().As<ISubjectSource>();
    builder.RegisterType<WaveSourceOge>().As<IWaveSource>();

    // The exam, region, subject and wave sources are per-resolve, while one ScheduleManager is
    // shared by all its consumers.
    builder.RegisterType<ScheduleManager>().As<IScheduleManager>().SingleInstance();
  }
}
