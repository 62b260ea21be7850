/*
 * Registers the client's services, connectors, views and presenters with Autofac by adding a
 * handler to AutofacBuilder.OnInit. The handler only runs when that event fires, so RegistrModules
 * has to be called before the container is initialised. Most services are single shared instances,
 * while the registrations with no lifetime create a new object on each resolution. Some
 * registrations auto-activate, so their objects are built together with the container. Controls,
 * presenters and remaining types are then found by scanning the assembly that contains MainForm.
 */
using System.Reflection;
using Autofac;
using Autofac.Core;
using AutoMapper;
using ClientConnectors.Connectors;
using ClientConnectors.ServiceInterfaces;
using Clients.Common.ContainerControls;
using Data.Transfer.Enities;
using Evvetia.Common;
using Evvetia.Common.AutofacImpl;
using Evvetia.Common.Entitis;
using Evvetia.Common.Helper;
using Evvetia.Common.Infrastructure;
using Evvetia.Common.MVP.Interfaces;
using Evvetia.Common.MVP.Presenters;
using Evvetia.Common.MVP.Views;
using Evvetia.Common.Services;
using Evvetia.Common.Utils;
using Evvetia.Common.WMI;
using Evvetia.Creator;
using Logger.Logger;
using Scheduler.Core;
using StationClient.Core;
using StationClient.Core.CheckConnectors;
using StationClient.Core.CheckConnectors.MVP.Interfaces;
using StationClient.Core.CheckConnectors.MVP.Presenters;
using StationClient.Core.CheckConnectors.MVP.Views;
using StationClient.Core.Connectors;
using StationClient.Core.Core;
using StationClient.Core.Core.Cache;
using StationClient.Core.Core.Download;
using StationClient.Core.Core.Upload;
using StationClient.Core.DataInit;
using StationClient.Core.MVP.Interfaces;
using StationClient.Core.MVP.Interfaces.PrintDBO2;
using StationClient.Core.MVP.Interfaces.UploadKey;
using StationClient.Core.MVP.Presenters;
using StationClient.Core.MVP.Presenters.DocumentUploads;
using StationClient.Core.MVP.Presenters.PrintDBO2;
using StationClient.Core.MVP.Presenters.UploadKey.KeyRequests;
using StationClient.Core.MVP.Views.PrintDBO2;
using StationClient.Core.MVP.Views.UploadKey;
using StationClient.Core.Services;
using StationClient.Core.Utils;
using RegionService.Interfaces;
using RegionCheckConnectionConnector = ClientConnectors.Connectors.RegionCheckConnectionConnector;

namespace StationClient.Infrastructure
{
    public class Registrations
    {
        public static void RegistrModules()
        {
            // The lambda is only stored here; none of the registrations below exist until the
            // event is raised with a builder.
            AutofacBuilder.OnInit += builder =>
            {
                // With no lifetime given, Autofac uses instance-per-dependency, so every
                // resolution of TimeService returns a new object; the same applies to each
                // registration below without SingleInstance.
                builder.RegisterType<TimeService>();
                builder.RegisterType<DataPackageSerialiser>().As<IDataPackageSerialiser>().SingleInstance();

                builder.RegisterType<Enviroment>().SingleInstance();
                // AutoActivate makes Autofac create a MainForm when the container is built; with
                // no As call it can be resolved only as MainForm itself.
                builder.RegisterType<MainForm>().AutoActivate();

                builder.RegisterType<KeyLoaderRequest>().As<IKeyLoaderRequest>();
                builder.RegisterType<ActsUploadQueue>().As<IActsUploadQueue>();
                builder.RegisterType<UploadValidator>().As<IUploadValidator>().SingleInstance();

                builder.RegisterType<App>().As<IApp>().SingleInstance();
                builder.RegisterType<UsbPrinterResolver>().SingleInstance().As<IUsbPrinterResolver>();

                // The value true reaches the WmiService constructor by parameter name, so that
                // constructor parameter has to stay named withUsb for this to bind.
                builder.RegisterType<WmiService>().SingleInstance().As<IWmiService>().WithParameters(new Parameter[]
                             {
                                 new NamedParameter("withUsb",true)
                             });
                builder.RegisterType<WMIEvents>().As<IWMIEvents>().SingleInstance();

                builder.RegisterType<FileUploaderQueue>().As<IFileUploaderQueue>().SingleInstance();
                builder.RegisterType<TransferFileDownloadQueue>().SingleInstance();
                builder.RegisterType<FileDownloadQueue>().SingleInstance();
                builder.RegisterType<FileDownloadPackageQueue>().SingleInstance();
                // Both region connectors are exposed as BaseConnector<IRegionService>; Autofac
                // gives a single dependency the last registration, RegionConnector, while a
                // collection dependency receives both.
                builder.RegisterType<RegionCheckConnectionConnector>().As<BaseConnector<IRegionService>>().SingleInstance();
                builder.RegisterType<RegionConnector>().As<BaseConnector<IRegionService>>().SingleInstance();
                builder.RegisterType<TransferFileServiceConnector>().As<BaseConnector<ITransferFileService>>().SingleInstance();
                builder.RegisterType<StationFileService>().As<IStationFileService>();
                builder.RegisterType<FileUploaderMonitor>().As<IFileUploaderMonitor>().SingleInstance();
                builder.RegisterType<ApplicationMessage>().As<IApplicationMessage>().SingleInstance();
                builder.RegisterType<FederalCheckConnnectionServiceConnector>();
                builder.RegisterType<InvoicePackagesConnector>().SingleInstance();
                builder.RegisterType<FullPackagesDownloadClient>().SingleInstance();
                builder.RegisterType<CommonConnector>().SingleInstance();
                builder.RegisterType<KeyConnector>().SingleInstance();
                builder.RegisterType<LogUploadDataConnector>().SingleInstance();

                builder.RegisterType<QualeRexManager>().As<IQualeRexManager>().SingleInstance();
                builder.RegisterType<EvvetiaCreator>().As<IEvvetiaCreator>().SingleInstance();
                builder.RegisterType<FormMessages>().As<IFormMessages>().SingleInstance();
                builder.RegisterType<AuthorizationHelper>().As<IAuthorizationHelper>().SingleInstance();
                builder.RegisterType<RegionFileTransfer>().As<IRegionFileTransfer>();
                builder.RegisterType<UploadReserveKeyView>().As<IUploadReserveKeyView>().SingleInstance();
                // The logger has no lifetime set, so every consumer gets its own Logger instance.
                builder.RegisterType<Logger.Logger.Logger>().As<ILogger>();
                builder.RegisterType<SelectedExamHelper>().As<ISelectedExamHelper>().SingleInstance();
                builder.RegisterType<PackageRequestMonitor>().As<IPackageRequestMonitor>().SingleInstance();
                builder.RegisterType<FullPackageRequestMonitor>().As<IFullPackageRequestMonitor>().SingleInstance();
                builder.RegisterType<FederalExamDate>().As<IFederalExamDate>().SingleInstance();
                builder.RegisterType<PrintLargeScaleDBO2>().SingleInstance();
                builder.RegisterType<AuditoriumExamsCache>().SingleInstance();
                // The service is created as soon as the container is built, and OnActivating calls
                // LoadSchedule with an IScheduleManager resolved from the same context before the
                // instance is handed out.
                builder.RegisterType<ScheduleLoaderService>()
                    .As<IScheduleLoaderService>()
                    .SingleInstance()
                    .AutoActivate().OnActivating(x => x.Instance.LoadSchedule(x.Context.Resolve<IScheduleManager>()));

                // Because SingleInstance follows both As calls, IStationDatasourceService and
                // IDatasourceService resolve to one shared object, the one Configurator disposes
                // on exit; the version argument is computed from the entry assembly when this
                // handler runs.
                builder.RegisterType<StationDatasourceService>().As<IStationDatasourceService>()
                    .WithParameters(new Parameter[]
                    {
                        new NamedParameter("version", VersionHelper.ApplicationVersionForDBFull(Assembly.GetEntryAssembly()))
                    })
                    .As<IDatasourceService>()
                    .SingleInstance();


                builder.RegisterType<EvvetiaWindowView>().As<IEvvetiaWindowView>();
                builder.RegisterType<EvvetiaWindowPresenter>();
                builder.RegisterType<ErrorWindowView>().As<IErrorWindowView>();
                builder.RegisterType<ErrorWindowPresenter>();
                builder.RegisterType<ReserveModeRequestView>().As<IReserveModeRequestView>().SingleInstance();
                builder.RegisterType<ReserveModeRequestPresenter>().SingleInstance();

                builder.RegisterType<KeyboardView>().As<IKeyboardView>().SingleInstance();
                // Each pair maps a control's concrete type (Key) to the service type it is
                // registered as (Value).
                foreach (var controlView in McvPresenters.Controls(typeof(MainForm).Assembly))
                {
                    builder.RegisterType(controlView.Key).As(controlView.Value).SingleInstance();
                }

                // Presenters are registered as their own types and shared as single instances.
                foreach (var presenter in McvPresenters.Presenters(typeof(MainForm).Assembly))
                {
                    builder.RegisterType(presenter).SingleInstance();
                }

                // AutoActivate builds one ApplicationCore with the container; without
                // SingleInstance, any later resolution creates another one.
                builder.RegisterType<ApplicationCore>().AsSelf().AutoActivate();
                // The endpoint argument registered below uses the same "FullPackages.svc" name.
                WcfBinding.BuildWcf<IFullPackages>(builder, "FullPackages.svc", new NullProxy());
                // Runs on every resolution: it reads SettingsStation from the datasource and maps
                // it with the static AutoMapper Mapper, so a SettingsStation to
                // EndpointAddressArgument map has to be configured before this resolves.
                builder.Register(c =>
                {
                    var source = c.Resolve<IDatasourceService>().Get<SettingsStation>();

                    return Mapper.Map<EndpointAddressArgument>(source);
                })
                    .AsSelf()
                    .Named<EndpointAddressArgument>("FullPackages.svc");
                // The assembly scan runs last, after all of the explicit registrations above.
                builder.AutoRegistry(typeof(MainForm).Assembly);
            };
        }
    }
}
