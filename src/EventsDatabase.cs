/*
 * Loads the "Events" configuration asset into a dictionary of event metadata keyed by integer ID,
 * and answers lookups and season questions from it. ProcessEventAssetDataString builds the
 * dictionary from JSON, creating SeasonEventMetadata or MultiplayerEventMetadata per entry. Each
 * Query shares that dictionary and narrows it with an EventType predicate. Until an asset is
 * processed, the dictionary is null, so queries return null, false or empty lists. The season
 * checks combine the parsed display numbers with statuses from SeasonServerDatabase.Instance.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
public class EventsDatabase : ConfigurationAssetLoader
{
	public EventsDatabase.Query<SeasonEventMetadata> Seasons;
	public EventsDatabase.Query<MultiplayerEventMetadata> MultiplayerEvents;
	public EventsDatabase.Query<IEventMetadata> All;
	
	public class Query<T> where T : class, IEventMetadata
	{
		#region Private Fields

		private EventsDatabase database;
		private Func<IEventMetadata, bool> predicate;

		#endregion
		#region Constructors & Initialisation

		public Query(EventsDatabase database, Func<IEventMetadata, bool> predicate)
		{
			this.database = database;
			this.predicate = predicate;
		}

		#endregion

		public bool ContainsEvent(int eventID)
		{
			var evt = this.GetEvent(eventID);
			// GetEvent's "as T" gives null when the stored object is not a T, so a wrong-typed
			// event yields false before the predicate runs.
			return (evt != null) && this.predicate(evt);
		}

		public T GetEvent(int eventID)
		{
			return database.GetEvent(eventID) as T;
		}

		public T First(Func<T, bool> pred)
		{
			return this.GetAll().FirstOrDefault(pred);
		}

		public List<T> GetAll()
		{
			// Until an asset is processed there is no lookup, and so no events.
			if (database.eventIDLookUp == null)
			{
				return new List<T>();
			}
			// Cast<T> throws if the predicate passes an event that is not a T, so each predicate
			// must select only T instances.
			return database.eventIDLookUp.Values.Where(predicate).Cast<T>().ToList();
		}
	}


	#region Private Fields

	private Dictionary<int, IEventMetadata> eventIDLookUp = new Dictionary<int, IEventMetadata>();

	#endregion

	#region Constructors & Initialisation

	public EventsDatabase() : base(CSRAssetTypes.configuration_file, "Events")
	{
		// Null, not the empty initialiser, marks "not loaded", which GetAll and GetEvent test for.
		// Seasons matches only EventType Season, so Overall entries appear in All but not in
		// Seasons.
		this.eventIDLookUp = null;
		this.Seasons = new Query<SeasonEventMetadata>(this, e => e.EventType == SeasonEventType.Season);
		this.MultiplayerEvents = new Query<MultiplayerEventMetadata>(this, e => e.EventType == SeasonEventType.Event);
		this.All = new Query<IEventMetadata>(this, e => true);
	}

	#endregion

	public IEventMetadata GetEvent(int eventID)
	{
		if (this.eventIDLookUp != null && this.eventIDLookUp.ContainsKey(eventID))
		{
			return this.eventIDLookUp[eventID];
		}

		return null;
	
	}

	public List<IEventMetadata> GetAllEvents()
	{
		return this.All.GetAll();
	}

	public bool IsSeasonCurrentEventDisplayNumber(int seasonDisplayNumber)
	{
		// The first season whose display number matches is used; with none, the result is false.
		var currentSeason = this.Seasons.First(e => e.SeasonDisplayNumber == seasonDisplayNumber);

		if (currentSeason == null)
		{
			return false;
		}

		return SeasonServerDatabase.Instance.IsActiveEvent(currentSeason.ID);
	}

	private bool isSeasonEventTheSameOrNewer(RtwEventInstance rtwEvent, int seasonDisplayNumber)
	{
		var metadata = this.Seasons.GetEvent(rtwEvent.event_id);

		if (metadata == null)
		{
			return false;
		}

		// For example, a status for display number 5 checked against 3 gives true.
		return metadata.SeasonDisplayNumber >= seasonDisplayNumber;
	}

	public bool IsSeasonFutureEvent(int seasonDisplayNumber)
	{
		var pastStatuses = SeasonServerDatabase.Instance.GetPastLeaderboardStatuses();
		var unfinishedStatuses = SeasonServerDatabase.Instance.GetUnfinishedActiveLeaderboardStatuses();

		var hasPastStatus = pastStatuses.Any(s => this.isSeasonEventTheSameOrNewer(s, seasonDisplayNumber));
		var hasUnfinishedStatus = unfinishedStatuses.Any(s => this.isSeasonEventTheSameOrNewer(s, seasonDisplayNumber));

		// Asking about display number 4 while any past or unfinished leaderboard status refers to
		// season 5 returns false.
		return !hasPastStatus && !hasUnfinishedStatus;
	}

	public bool HasDependencies(int eventID)
	{
		IEventMetadata metadata = this.GetEvent(eventID);

		if (metadata == null)
		{
			return false;
		}

		return metadata.HasDependencies();

	}
	
	protected override void ProcessEventAssetDataString(string assetDataString)
	{
		JsonDict eventsJson = new JsonDict();
		eventsJson.Read(assetDataString);

		// A fresh dictionary replaces earlier events; int.Parse throws on a non-numeric key, and
		// Add throws if two keys parse to one ID.
		eventIDLookUp = new Dictionary<int, IEventMetadata>();

		foreach (string key in eventsJson.Keys)
		{
			int ID = int.Parse(key);

			var event_dict = eventsJson.GetJsonDict(key);

			SeasonEventType type = (SeasonEventType)event_dict.GetInt("EventType");

			IEventMetadata eventData = null;
			if (type == SeasonEventType.Season || type == SeasonEventType.Overall)
			{
				eventData = JsonConverter.DeserializeObject<SeasonEventMetadata>(event_dict.GetString("MetadataBlob"));
			}
			else if (type == SeasonEventType.Event)
			{
				var data = JsonConverter.DeserializeObject<MultiplayerEventMetadata>(event_dict.GetString("MetadataBlob"));
				data.Initialise();
				eventData = data;
			}
			else
			{
				Debug.LogError("Unsupported event type encountered : " + type);
				// Unsupported types are logged and left out of the lookup.
				continue;
			}

			// ID and type come from the outer JSON, overriding anything the blob set.
			eventData.ID = ID;
			eventData.EventType = type;

			eventIDLookUp.Add(ID,eventData);
		}
	}
}
