/*
 * Keeps the exam dates for the configured federal address in step with the remote key service on a
 * background task. The task runs until the application exits. It wakes every 15 seconds, or sooner
 * when Start, ForceUpdate or the exit handler sets the lock. Work happens only while
 * NeedUpdateExamDates is set. Each time, it first publishes the stored dates for that address.
 * Once the connection check has succeeded, it fetches the remote dates, replaces the stored rows
 * if they differ, publishes them and clears the flag.
 */
namespace StationClient.Core.CheckConnectors
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading.Tasks;

	using ClientConnectors.ServiceInterfaces;

	using global::StationClient.Core.Core;
	using global::StationClient.Core.DatabaseEntities;

	using Evvetia.Common.Entitis;
	using Evvetia.Common.Infrastructure;
	using Evvetia.Common.Services;
	using Evvetia.DataTransfer;
	using Evvetia.Extension;

	public class FederalExamDate : IFederalExamDate
	{
		private readonly IQualeRexManager _qualeRexManager;

		private readonly IApplicationMessage _applicationMessage;

		private readonly ILogger _logger;

		/// <summary>
		/// Created and started in the constructor, so the loop runs from construction on without
		/// waiting for Start.
		/// </summary>
		private readonly Task check;

		private readonly Evvetia.Common.Helper.EventHandleLock _handleLock = new Evvetia.Common.Helper.EventHandleLock();

		/// <summary>
		/// Set only by the exit handler. It is read at the top of each pass, so a pass already
		/// under way finishes first.
		/// </summary>
		private bool _exit;

		private readonly IDatasourceService _datasourceService;

		public FederalExamDate(IQualeRexManager qualeRexManager, ILogger logger, IApp app, IApplicationMessage applicationMessage, IDatasourceService datasourceService)
		{
			this._qualeRexManager = qualeRexManager;
			this._logger = logger;
			this._applicationMessage = applicationMessage;
			this._datasourceService = datasourceService;
			this.check = new Task(this.Check);
			this.check.Start();

			// The flag is set before the lock, so the woken loop sees it on its next check and
			// returns.
			app.OnExit += () =>
			{
				this._exit = true;
				this._handleLock.Set();
			};
		}

		public void Start()
		{
			this._handleLock.Set();
		}

		public void ForceUpdate()
		{
			// The flag is raised before waking the loop, so the pass that wakes runs the update
			// and does not just sleep again.
			this._applicationMessage.NeedUpdateExamDates = true;
			this._handleLock.Set();
		}

		private void Check()
		{
			const int time = 15; // seconds

			while (!this._exit)
			{
				if (this._applicationMessage.NeedUpdateExamDates)
				{
					var settingsStation = this._datasourceService.Get<ClientConnectors.Connectors.SettingsStation>();
					string federalConnectionString = settingsStation?.FederalAdress;
					if (!string.IsNullOrEmpty(federalConnectionString))
					{
						// ознакомительно
						List<ExamDates> list = this._datasourceService.GetAll<ExamDates>(x => x.FederalConnectionString == federalConnectionString).ToList();

						if (list.Any())
						{
							this._applicationMessage.OnExamDatesChange(list.Select(x => x.ExamDate));
						}

						// While the connection is not yet confirmed, this retries every 5 seconds
						// instead of 15. The stored dates are published again on each retry.
						if (this._qualeRexManager.State != ServerConnectionState.SuccessfulCheckOfConnection)
						{
							// нужно продолжить проверку состояния подключения
							this._handleLock.WaitEvent(TimeSpan.FromSeconds(5));
							continue;
						}

						try
						{
							DateTime[] dateTimes = this._qualeRexManager.Execute<IKeyService, DateTime[]>(c => c.GetExamDates());
							// Rows are rewritten only when the fetched dates differ from the
							// stored ones. Old rows are removed before new ones are saved, so an
							// empty result leaves no rows for this address.
							if (!dateTimes.IsCollectionsEquals(list.Select(x => x.ExamDate)))
							{
								this._datasourceService.Remove<ExamDates>(x => x.FederalConnectionString == federalConnectionString);

								if (dateTimes.Any())
								{
									foreach (DateTime dateTime in dateTimes)
									{
										this._datasourceService.Save(new ExamDates { ExamDate = dateTime, FederalConnectionString = federalConnectionString });
									}
								}

								this._applicationMessage.OnExamDatesChange(dateTimes);
							}

							// The flag is cleared only after a successful fetch, even when nothing
							// changed. After an exception it stays set, so the next wake retries.
							this._applicationMessage.NeedUpdateExamDates = false;
						}
						catch (Exception ex)
						{
							this._logger.Debug(ex);
						}
					}
				}

				this._handleLock.WaitEvent(TimeSpan.FromSeconds(time));
			}
		}
	}
}
