/*
 * Drives the screen that sends exam monitoring statuses and uploads acts and reports to the portal
 * for the station's selected exam date. Server calls go through
 * _qualeRexManager.Execute<IKeyService>, and most handlers first return early when its State is
 * not Connected. The constructor wires view and application events and starts a background loop,
 * RefreshStatuses, which sleeps on handleLock and reloads histories when signalled or once a
 * minute. DisplayStep binds exam dates and then loads statuses under a wait window; when that
 * finishes, FillForm loads the upload data for the selected date. A single wait dialog in
 * _customDialog is shared by the UI handlers and the background tasks, which close it from the UI
 * thread.
 */
namespace StationClient.Core.MVP.Presenters.DocumentUploads
{
	using System;
	using System.ServiceModel;
	using System.Windows.Forms;
	using Autofac;
	using CheckConnectors;
	using ClientConnectors.Connectors;
	using ClientConnectors.DataContracts.Federal;
	using ClientConnectors.ServiceInterfaces;
	using ClientConnectors.Utils;
	using CommonServiceLocator;
	using Core;
	using Core.Cache;
	using DatabaseEntities;
	using Evvetia.Common.AutofacImpl;
	using Evvetia.Common;
	using Evvetia.Common.Entitis;
	using Evvetia.Common.Extensions;
	using Evvetia.Common.Helper;
	using Evvetia.Common.Infrastructure;
	using Evvetia.Common.MVP;
	using Evvetia.Common.MVP.Presenters;
	using Evvetia.Common.Services;
	using Evvetia.Common.WMI;
	using Infrastructure;
	using MVP.Interfaces.DocumentUploads;
	using Evvetia.ProtocolEntities;
	using RegionService.Interfaces;
	using Utils;
	using Evvetia.DataTransfer;
	using System.Linq;
	using System.Collections.Generic;
	/// <summary>  Выгрузка документов на портал
	/// </summary>
	public class ActsUploadPresenter : BasePresenter<IActsUploadView>
	{

		/// <summary>
		/// DisplayStep, FillForm and View_OnDeleteFile signal this to wake RefreshStatuses before
		/// its 60-second timeout.
		/// </summary>
		private EventHandleLock handleLock = new EventHandleLock();
		private readonly IActsUploadQueue _uploadQueue;
		private readonly BaseConnector<IRegionService> _regionConnector;
		private readonly AuditoriumExamsCache _auditoriumExamsCache;
		private readonly IQualeRexManager _qualeRexManager;
		private readonly ILogger _logger;
		private readonly IApp _iApp;
		private readonly IApplicationMessage _applicationMessage;
		private readonly IActUploadSelector _actUploadSelector;
		private readonly IAuthorizationHelper _authorizationHelper;
		/// <summary>
		/// Serialises the status-loading task in BindForm, so repeated DisplayStep calls load
		/// statuses one at a time.
		/// </summary>
		private readonly object locker = new object();
		/// <summary>
		/// Holds the only wait dialog. ShowWaitWindow closes any previous dialog before creating a
		/// new one, and the error handlers in the background tasks close it through
		/// ViewControl.DoInvoke.
		/// </summary>
		private DialogWindow _customDialog;
		private readonly ISelectedExamHelper _selectedExamHelper;

		/// <summary>
		/// Filled lazily by Station. A null result is not cached, so it is fetched again on the
		/// next access.
		/// </summary>
		private StationInfo _station;
		/// <summary>  конструктор
		/// </summary>
		/// <param name="view">вид </param>
		/// <param name="uploadQueue">The uploadQueue.</param>
		/// <param name="datasource">The datasource.</param>
		/// <param name="qualeRexManager">The qualeRexManager.</param>
		/// <param name="logger">The logger.</param>
		/// <param name="iApp">The iApp.</param>
		/// <param name="applicationMessage">The applicationMessage.</param>
		/// <param name="actUploadSelector">The actUploadSelector.</param>
		/// <param name="selectedExamHelper">The selectedExamHelper.</param>
		/// <param name="regionConnector">The regionConnectorr.</param>
		/// <param name="auditoriumExamsCache">The auditoriumExamsCache.</param>
		/// <param name="authorizationHelper">The authorizationHelper.</param>
		public ActsUploadPresenter(
			IActsUploadView view,
			IActsUploadQueue uploadQueue,
			IDatasourceService datasource,
			IQualeRexManager qualeRexManager,
			ILogger logger,
			IApp iApp,
			IApplicationMessage applicationMessage,
			IActUploadSelector actUploadSelector,
			ISelectedExamHelper selectedExamHelper,
			BaseConnector<IRegionService> regionConnector,
			AuditoriumExamsCache auditoriumExamsCache,
			IAuthorizationHelper authorizationHelper)
			: base(view, datasource)
		{
			_uploadQueue = uploadQueue;
			_qualeRexManager = qualeRexManager;
			_logger = logger;
			_iApp = iApp;
			_applicationMessage = applicationMessage;
			_actUploadSelector = actUploadSelector;
			_selectedExamHelper = selectedExamHelper;
			_regionConnector = regionConnector;
			_auditoriumExamsCache = auditoriumExamsCache;
			_authorizationHelper = authorizationHelper;

			// Connection changes only re-evaluate which controls are enabled. Statuses are not
			// reloaded until the loop wakes or the form is refilled.
			_qualeRexManager.OnConnectionStateChanged += _checkConnector_OnConnectionChange;
			_applicationMessage.AuthorizationChange += _applicationMessage_AuthorizationChange;
			_applicationMessage.IsReserveChange += _applicationMessage_IsReserveChange;
			View.OnExamSelected += View_OnExamSelected;
			View.OnSendInfo += View_OnSendInfo;
			View.OnCancelLastStatus += View_OnCancelLastStatus;
			View.OnActUpload += View_OnActUpload;
			View.OnDeleteFile += View_OnDeleteFile;
			// Messages logged by the view are written to the logger at error level.
			View.Log += m => { _logger.Error(m); };
			// Starts the long-lived status loop. It blocks on its first wait until handleLock is
			// signalled, usually by DisplayStep.
			TaskPool.RunTask(RefreshStatuses);
			// Failures reported by the upload queue reach the user only through this handler,
			// because SendFile just enqueues.
			_uploadQueue.Error += _uploadQueue_Error;
		}

		private StationInfo Station
		{
			get
			{
				return _station ?? (_station = Datasource.Get<StationInfo>());
			}
		}

		private void View_OnDeleteFile(int uploadDataId)
		{
			string uniqueHash;
			// The machine hash returned by WmiUtility is sent with the delete request. The out
			// value is not used.
			var computerUniqueHash = WmiUtility.GetUniqueHash(out uniqueHash);
			_logger.Info("Удален акт {0} пользователем", uploadDataId);
			_qualeRexManager.Execute<IKeyService>(ViewControl, c => c.DeleteUploadData(uploadDataId, computerUniqueHash));
			// Wakes the status loop so the deleted act disappears from the bound upload data
			// without waiting up to a minute.
			handleLock.Set();
		}

		/// <summary>
		/// Collects software versions, full packages, upload history and already uploaded base
		/// reports for the selected exam, loads them into the selector and shows it modally. The
		/// calls read _selectedExamHelper.SelectedExam.Value, so an exam must already be selected.
		/// </summary>
		private void View_OnActUpload()
		{
			StationInfo si = Datasource.Get<StationInfo>();

			var versions = _qualeRexManager.Execute<IKeyService, SoftVersionDto[]>(ViewControl, c => c.GetVersions());
			var packages = _qualeRexManager.Execute<IKeyService, FullPackagesResult<FullPackageDto[]>>(ViewControl, c =>
				{
					var argument = new FullPackageArgument
					{
						RegionCode = si.RegionCode,
						StationCode = si.StationCode,
						ExamDate = _selectedExamHelper.SelectedExam,
					};
					return c.GetFullPackageDto(argument);
				}).ReturnValue;

			var uploadedHistory = _qualeRexManager.Execute<IKeyService, UploadHistory[]>(ViewControl, c => c.GetUploadedHistory(si.RegionCode, si.StationCode, _selectedExamHelper.SelectedExam.Value));
			var uploadedBaseReports = _qualeRexManager.Execute<IKeyService, string[]>(ViewControl, c => c.GetUploadedBaseReport(si.RegionCode, si.StationCode, _selectedExamHelper.SelectedExam.Value));

			_actUploadSelector.UpdateSoftVersion(versions);
			_actUploadSelector.UpdateUploadedHistory(uploadedHistory);
			_actUploadSelector.UpdateUploadedBaseReports(uploadedBaseReports);
			_actUploadSelector.UpdateFullPackages(packages);
			// Reserve-only items are hidden unless an authorization helper exists and the station
			// is not in reserve mode.
			_actUploadSelector.RefreshVisibility(_authorizationHelper != null && !_authorizationHelper.IsReserve);
			_actUploadSelector.Control.Dock = DockStyle.Fill;
			// Clear runs after the Update calls, so the selector starts with fresh reference data
			// but no leftover selection.
			_actUploadSelector.Clear();
			if (FormViewer.ShowModal(View.Control, _actUploadSelector.Control, "Акты и журналы для передачи",
				null, null, new System.Drawing.Size(800, 400), true, true, false) == DialogResult.OK)
			{
				// Each entry is keyed by file name. Item1 holds the file bytes and Item2 holds the
				// report, which is why they are passed in swapped order.
				foreach (var item in _actUploadSelector.Data)
				{
					View_OnPreSend(item.Value.Item2, item.Key, item.Value.Item1);
				}
				// Refreshes the upload data after the files have been queued.
				FillForm();
			}
		}

		void _uploadQueue_Error()
		{
			ViewControl.DoInvoke(() =>
			{
				// Runs on the UI thread because the queue can raise Error from another thread. The
				// message hides after 10 seconds.
				ShowWaitWindow(null, "Протокол или акт не сохранен. Повторите отправку.", CustomDialogResult.More,
					TimeSpan.FromSeconds(10));
			});
		}

		private void RefreshStatuses()
		{
			handleLock.WaitEvent();//ждем пока не откроется форма
			// The loop ends only when the application exits. Each pass ends in the finally block,
			// which closes an open wait dialog.
			while (!_iApp.IsExit)
			{
				//пробуждение каждую минуту или по событиям
				handleLock.WaitEvent(TimeSpan.FromSeconds(60));
				if (_qualeRexManager.State != ServerConnectionState.Connected)
				{
					continue;//не загружаем статусы, когда нет соединения
				}
				try
				{
					var info = Datasource.Get<StationInfo>();
					if (info == null) continue;

					DateTime? date = null;
					// The selected date must be read on the UI thread. With no date selected, the
					// pass does nothing until the next wake-up.
					ViewControl.DoInvoke(() => date = View.SelectedDate);
					if (date.HasValue)
					{
						StatusHistory[] history = null;
						UploadHistory[] uploaded = null;
						UploadDataEntities uploadedData = null;
						// All three queries share one Execute with retry checking, so the
						// histories and upload data come from a single round.
						_qualeRexManager.Execute<IKeyService>(c =>
						{
							history = c.GetStatusHistory(info.RegionCode, info.StationCode, date.Value);
							uploaded = c.GetUploadedHistory(info.RegionCode, info.StationCode, date.Value);
							uploadedData = c.GetUploadData(info.RegionCode, info.StationCode, date.Value);
						}, doRetrySendCheck : true);
						ViewControl.DoInvoke(() =>
						{
							View.BindUploadedHistory(uploaded);
							View.BindStatusHistory(history);
							// The histories are rebound even when null, but the upload data is
							// rebound only when it is not null.
							if (uploadedData != null)
							{
								View.BindUploadedData(uploadedData);
							}
						});
					}
				}
				catch (FaultException fex)
				{
					_logger.Error(fex);
					// The page is closed only when a wait dialog was open, meaning a user-started
					// load was in progress. Otherwise the error is only logged.
					if (_customDialog != null)
						ViewControl.DoInvoke(() => {
							_customDialog?.Close();
							_customDialog = null;
							View.PageClose();
						});
				}
				catch (ActionNotSupportedException ansex)
				{
					_logger.Error(ansex);
					if (_customDialog != null)							
						ViewControl.DoInvoke(() => {
							_customDialog?.Close();
							_customDialog = null;
							View.PageClose();
						});
				}
				catch (Exception ex)
				{
					_logger.Error(ex);
					if (_customDialog != null)
						ViewControl.DoInvoke(() => {
							_customDialog?.Close();
							_customDialog = null;
							// Errors other than service faults report an upload error instead of
							// closing the page.
							View.UploadError();
						});
				}
				finally
				{
					// Closes the dialog but keeps the reference, so later checks against null
					// still see it.
					if (_customDialog != null)
						ViewControl.DoInvoke(() => {
							_customDialog?.Close();
						});
				}
			}
		}

		/// <summary>
		/// Asks the region service, through WcfUtility, for the station's completion state on the
		/// exam date. FillForm treats a non-null result as confirmation of the package.
		/// </summary>
		private DateTime? GetConfirmDate(DateTime examDate)
		{
			StationInfo si = Station;
			return WcfUtility.ExecuteSafetyWcf(
				(IRegionService x) => x.GetClientCompleteState(si.StationId, examDate), _regionConnector, _logger, ViewControl);
		}

		private void View_OnPreSend(BaseReport report, string filename, byte[] data)
		{
			// A disconnected portal rejects the file before it reaches the queue, and the user is
			// told to retry.
			if (_qualeRexManager.State != ServerConnectionState.Connected)
			{
				_logger.Error("Подключение к порталу не установлено. Попробуйте еще раз. Передача актов невозможна");
				ViewControl.DoInvoke(() =>
				{
					MessageBox.Show(ViewControl, "Подключение к порталу не установлено. Попробуйте еще раз.");
				});
				return;
			}

			try
			{
                SendFile(report, filename, data);
			}
			catch (Exception ex)
			{
				_logger.Error(ex);
				ViewControl.DoInvoke(() => ShowWaitWindow(null, "В процессе передачи возникла ошибка. См лог.",
					CustomDialogResult.Close, TimeSpan.FromSeconds(10)));
			}
		}

        private void SendFile(BaseReport report, string filename, byte[] data)
		{
            // Queueing is the whole send from this presenter's view. Later failures come back
            // through the queue's Error event.
            _uploadQueue.Add(report, filename, data);
		}

		private void View_OnCancelLastStatus(DateTime examDate)
		{
			if (_qualeRexManager.State != ServerConnectionState.Connected)
			{
				ViewControl.DoInvoke(() =>
				{
					MessageBox.Show(ViewControl, "Подключение к порталу не установлено. Попробуйте еще раз.");
				});
				return;
			}

			try
			{
				var info = Datasource.Get<StationInfo>();
				if (info != null)
				{
					// The codes are zero-padded. For example, region 7 and station 12 on 5 March
					// log as "07 0012 05.03.yyyy".
					_logger.Info($"Удаление статуса мониторинга {info.RegionCode:00} {info.StationCode:0000} {examDate:dd.MM.yyyy}");
					_qualeRexManager.Execute<IKeyService>(c => c.CancelLastStatus(info.RegionCode, info.StationCode, examDate), doRetrySendCheck : true);
					FillForm();
				}
				// The success message is shown even when no StationInfo was found and nothing was
				// cancelled.
				ViewControl.DoInvoke(() => ShowWaitWindow(null, "Данные успешно переданы", CustomDialogResult.Close, TimeSpan.FromSeconds(5)));
			}
			catch (FaultException<UserError> fex)
			{
				_logger.Error(fex);
				// A UserError fault carries a message from the server, which is shown as is
				// instead of the generic text.
				ViewControl.DoInvoke(() => ShowWaitWindow(null, fex.Detail.Message, CustomDialogResult.Close, TimeSpan.FromSeconds(10)));
			}
			catch (Exception ex)
			{
				_logger.Error(ex);
				ViewControl.DoInvoke(() => ShowWaitWindow(null, "В процессе передачи возникла ошибка. См лог.", CustomDialogResult.Close,
					TimeSpan.FromSeconds(10)));
			}
		}

		private void View_OnSendInfo(DateTime examDate, IEnumerable<int> statuses, string fio)
		{
			if (_qualeRexManager.State != ServerConnectionState.Connected)
			{
				ViewControl.DoInvoke(() =>
				{
					MessageBox.Show(ViewControl, "Подключение к порталу не установлено. Попробуйте еще раз.");
				});
				return;
			}

			try
			{
				// For example, statuses {1, 4} set the flag, and so do {128}. A set such as {1, 2}
				// leaves the auditorium cache alone.
				bool needUpdateForAuditoriums = statuses.Contains(4) || statuses.Contains(128);//запуск сканера или 4 тура устного

				StationInfo info = Datasource.Get<StationInfo>();
				if (info != null)
				{
					_logger.Info("Передача статуса: {0} , {1}, {2}", String.Join(", ", statuses), fio, examDate);
					_qualeRexManager.Execute<IKeyService>(c => {
						c.SendExamStatus(info.RegionCode, info.StationCode, examDate, statuses.ToArray(), fio);
					}, doRetrySendCheck : true);
					_logger.Info("передан статус: {0} , {1}, {2}", String.Join(", ", statuses), fio, examDate);
					FillForm();
				}
				// As in View_OnCancelLastStatus, success is reported even when no station info
				// exists.
				ViewControl.DoInvoke(() => ShowWaitWindow(null, "Данные успешно переданы", CustomDialogResult.Close, TimeSpan.FromSeconds(5)));

				if (needUpdateForAuditoriums)
				{
					// Runs only after the status was sent successfully. It uses the cached Station
					// rather than the info read above.
					_auditoriumExamsCache.GetAuditoriumExams(Station.RegionCode, Station.StationCode, examDate);//Заполнение кеша аудиторий
				}
			}
			catch (Exception ex)
			{
				_logger.Info("Ошибка передачи статуса: {0} , {1}, {2}", String.Join(", ", statuses), fio, examDate);
				_logger.Error(ex);
				ViewControl.DoInvoke(() => ShowWaitWindow(null, "В процессе передачи возникла ошибка. См лог.", CustomDialogResult.Close,
					TimeSpan.FromSeconds(10)));
			}
		}

		private void View_OnExamSelected()
		{
			// FillForm reads View.SelectedDate itself inside its task, so the helper is updated
			// afterwards.
			FillForm();
			_selectedExamHelper.SelectedExam = GetExamDate();
		}

		void ShowWaitWindow(Action a, string message, CustomDialogResult cdr = CustomDialogResult.More, TimeSpan? hideAfter = null)
		{
			// The view's window handle becomes the owner of the dialog.
			WindowWrapper wrapper = new WindowWrapper(ViewControl.Handle);
			if (_customDialog != null)
			{
				_customDialog.Close();
				_customDialog = null;
			}
			_customDialog = new DialogWindow();
			// The action is handed to the dialog before it is shown. BindForm and FillForm rely on
			// this to start their background loads.
			_customDialog.DoAction(a);
			_customDialog.ShowDlg(wrapper, message, cdr, hideAfter);
		}

		private void RefreshAuthorizedState()
		{
			// A missing authorization helper counts as reserve mode and as not authorized.
			RefreshAuthorizedState(_authorizationHelper?.IsAuthorized, _authorizationHelper == null || _authorizationHelper.IsReserve);
		}

		private void RefreshAuthorizedState(bool? isAuthorized, bool isReserve)
		{
			// A null authorization flag counts as not authorized. The connection flag is read live
			// from _qualeRexManager on each refresh.
			View.RefreshControlsState(isAuthorized == true, _qualeRexManager.State == ServerConnectionState.Connected, isReserve);
		}

		private void RefreshAuthorizedState(bool? isAuthorized)
		{
			RefreshAuthorizedState(isAuthorized, _authorizationHelper == null || _authorizationHelper.IsReserve);
		}

		void _applicationMessage_IsReserveChange(bool isReserve)
		{
			RefreshAuthorizedState(_authorizationHelper?.IsAuthorized, isReserve);
		}

		void _applicationMessage_AuthorizationChange(bool? isAuthorized)
		{
			RefreshAuthorizedState(isAuthorized, _authorizationHelper == null || _authorizationHelper.IsReserve);
		}

		/// <summary>  Показать этап
		/// </summary>
		public override void DisplayStep()
		{
			// очистить форму
			View.ClearForm();
			// заполнить шаг
			BindForm();
			handleLock.Set();//разбудить поток передачи статусов о подключении, если было подключение с ошибкой
			// Re-evaluates control state after binding, since the connection or authorization may
			// have changed while the step was hidden.
			RefreshAuthorizedState();
		}

		/// <summary>  Заполнить форму
		/// </summary>
		private void BindForm(IEnumerable<DateTime> examDates = null)
		{
			// When no dates are passed in, the exam dates held by the application message service
			// are used.
			var dates = examDates ?? _applicationMessage.ExamDates;
			ViewControl.DoInvoke(() =>
			{
				View.BindExamDates(dates.ToArray());
				// Keeps the shared selected exam in step with whatever date the view selects after
				// rebinding.
				_selectedExamHelper.SelectedExam = View.SelectedDate;
			});

			// The continuation runs FillForm on the UI thread whether the task succeeded, failed
			// or returned early. FillForm does its own connection check.
			Action a = () => TaskPool.RunTask(() =>
			{
				lock (locker)
				{
					try
					{
						if (_qualeRexManager.State != ServerConnectionState.Connected)
						{
							// Выводим экран ожидания и ошибку
							ViewControl.DoInvoke(() =>
							{
								// Статус
								var errorWindowPresenter = AutofacBuilder.Get<ErrorWindowPresenter>();

								String statusMessage = "Не удалось установить соединение с сервером. Обратитесь к техническому специалисту." +
									"\nВозможные причины:\n – отсутствие на рабочей станции интернет-соединения;\n – не настроен прокси-сервер;" +
									"\n – доступ закрыт на уровне провайдера по политике безопасности;\n – используется интернет-фильтр.";

								errorWindowPresenter.SetMessage(statusMessage, ErrorState.Error, false);
								errorWindowPresenter.SetError("");
								// A disconnected portal gets a modal error explaining likely
								// network causes instead of an empty status list.
								FormViewer.ShowModal(ViewControl, errorWindowPresenter.ViewControl, "Ошибка", null, null, null, true, false, false);
							});
							return;
						}

						// Waits for a receipt, so the statuses are bound only after the server
						// answered.
						var statuses = _qualeRexManager.Execute<IKeyService, ExamStatusEntities[]>(c => c.GetExamStatuses(), doWaitReceipt : true);
						ViewControl.DoInvoke(() => View.BindExamStatuses(statuses));
						
					}
					catch (FaultException fex)
					{
						_logger.Error(fex);
						if (_customDialog != null)
							ViewControl.DoInvoke(() => {
								_customDialog?.Close();
								_customDialog = null;
								View.PageClose();
							});
					}
					catch (ActionNotSupportedException ansex)
					{
						_logger.Error(ansex);
						if (_customDialog != null)
							ViewControl.DoInvoke(() => {
								_customDialog?.Close();
								_customDialog = null;
								View.PageClose();
							});
					}
					catch (Exception ex)
					{
						// Any other failure clears the status list by binding null instead of
						// closing the page.
						ViewControl.DoInvoke(() => View.BindExamStatuses(null));
						_logger.Error(ex);
					}
					finally
					{
						// Unlike the other loaders, this one also clears the reference, so the
						// FillForm that follows opens a new wait dialog.
						if (_customDialog != null)
							ViewControl.DoInvoke(() => {
								_customDialog?.Close();
								_customDialog = null;
							});
					}
				}
			}).ContinueWith(t => ViewControl.DoInvoke(FillForm));
			ShowWaitWindow(a, "Загрузка данных ...", CustomDialogResult.More);
		}

		/// <summary>
		/// Reads the view's selection on the UI thread and returns null when no date is selected.
		/// </summary>
		private DateTime? GetExamDate()
		{
			DateTime? examDate = null;
			ViewControl.DoInvoke(() => examDate = View.SelectedDate);
			return examDate;
		}

		/// <summary>
		/// Заполнить форму переданным на сервер данными
		/// (по экзамену - дата)
		/// </summary>
		private void FillForm()
		{
			Action a = () => TaskPool.RunTask(() =>
			{
				try
				{
					if (_qualeRexManager.State != ServerConnectionState.Connected)
						return;

					var info = Datasource.Get<StationInfo>();
					if (info != null)
					{
						DateTime? date = null;
						ViewControl.DoInvoke(() => date = View.SelectedDate);
						if (!date.HasValue) 
							return;
						// Waits for the server's receipt before deciding whether package
						// confirmation is needed.
						var uploadedData = _qualeRexManager.Execute<IKeyService, UploadDataEntities>(c =>
							c.GetUploadData(info.RegionCode, info.StationCode, date.Value), doWaitReceipt : true);
						// For example, when the available statuses include 64, the region service
						// is asked for a completion state. If it returns a date, isConfirmed is
						// true. If the list lacks 64, isConfirmed is true without a call.
						bool needConf = uploadedData.AvalibleStatuses.Contains(64);//пакет для фцт
						var isConfirmed = needConf ? GetConfirmDate(date.Value).HasValue : true;
						// Wakes the status loop so the histories reload for the same date right
						// after the upload data.
						handleLock.Set();
						ViewControl.DoInvoke(() =>
						{
							View.BindUploadedData(uploadedData);
							View.ShowNeedPackageConfirmation(isConfirmed);
						});
					}
				}
				catch (FaultException fex)
				{
					_logger.Error(fex);
					if (_customDialog != null)
						ViewControl.DoInvoke(() => {
							_customDialog?.Close();
							_customDialog = null;
							View.PageClose();
						});
				}
				catch (ActionNotSupportedException ansex)
				{
					_logger.Error(ansex);
					if (_customDialog != null)
						ViewControl.DoInvoke(() => {
							_customDialog?.Close();
							_customDialog = null;
							View.PageClose();
						});
				}
				catch (Exception ex)
				{
					_logger.Error(ex);
					if (_customDialog != null)
						ViewControl.DoInvoke(() => {
							_customDialog?.Close();
							_customDialog = null;
							View.UploadError();
						});
				}
				finally
				{
					// Closes the dialog but keeps the reference, matching the status loop.
					if (_customDialog != null)
						ViewControl.DoInvoke(() => {
							_customDialog?.Close();
						});
				}
			});
			ShowWaitWindow(a, "Загрузка переданных статусов ...", CustomDialogResult.More);
		}

		private void _checkConnector_OnConnectionChange(object sender, FederalConnectionStateChangedEventArgs e)
		{
			// Only control enablement is refreshed here. Data reloads when the status loop next
			// wakes.
			RefreshAuthorizedState();
		}
	}
}
