/*
 * The hub's dialogue half: the game values the stories read and change (_vars, kept in the save
 * data and GameDataManager), sound cues, the current location and its cutscenes, the map's item
 * names, character defs and the achievement criteria the dialogue reports.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Global
{
    public partial class Hub
    {
        // A sound cue by ID; resolves to its clip under Resources.
        public class Cue
        {
            /// <summary>
            /// Path under a Resources folder that Resolve loads the clip from; CueManager sets it
            /// to the cue's ID.
            /// </summary>
            public string id;
            public AudioClip clip;
            /// <summary>
            /// The first call loads the clip and caches it in clip, and later calls return the
            /// cached clip. If the load finds nothing, clip stays null and every later call tries
            /// the load again.
            /// </summary>
            public AudioClip Resolve() => clip != null ? clip : (clip = Resources.Load<AudioClip>(id));
        }

        public class CueManager
        {
            public Dictionary<string, Cue> _cues = new Dictionary<string, Cue>();
            /// <summary>
            /// The cue for an unknown ID is created and stored on first request, so repeated
            /// requests for one ID share one Cue and its cached clip. Nothing is loaded here; the
            /// clip loads only when Resolve runs.
            /// </summary>
            public Cue GetGlobalCueByID(string id) => _cues.TryGetValue(id, out Cue c) ? c : (_cues[id] = new Cue { id = id });
        }

        public class MapSystem
        {
            /// <summary>
            /// Item names are localisation keys built from the def; for example, def "X" looks up
            /// the text "MAP.X".
            /// </summary>
            public string GetItemName(string mapItemDef) => LOC_DatabaseManager.instance.GetText("MAP." + mapItemDef);
        }

        public class LocationSystem
        {
            // Holds the story while the cutscene plays: the scene's LocationCutscene of that data, its
            // contents shown while it plays; without one, its fades, then its clip's length.
            public IEnumerator PausedLocationRoutine(LocationCutsceneData cutscene)
            {
                // A null cutscene ends the routine at once, so the story is not held.
                if (cutscene == null) yield break;
                LocationCutscene locationCutscene = LocationCutscene.FindCutscene(cutscene);
                if (locationCutscene != null)
                {
                    // The contents are switched on before the cutscene's routine runs and reset
                    // after it ends, so the scene object is left as it was found.
                    locationCutscene.SetContentsActive();
                    yield return locationCutscene.CutsceneRoutine();
                    locationCutscene.ResetCutscene();
                    yield break;
                }
                // An infinite duration counts as zero, so the wait stays finite. For example,
                // fades of 0.5 and 0.5 around an infinite clip wait 1 second.
                double clip = double.IsInfinity(cutscene.duration) ? 0.0 : cutscene.duration;
                yield return new WaitForSeconds(cutscene.fadeInDuration + (float)clip + cutscene.fadeOutDuration);
                // hasPlayed is set only on this timed path, not when a scene's LocationCutscene
                // played the data.
                cutscene.hasPlayed = true;
            }
        }

        // Grants the achievement a met criterion names (stored when AchievementManager triggers).
        public class AchievementController
        {
            /// <summary>
            /// The criterion string is passed as the achievement's ID.
            /// </summary>
            public void NotifyAchievementCriterion(string criterion) => SteamAchievements.SetAchievement(criterion);
        }

        public class SidequestProgress
        {
            /// <summary>
            /// Sidequest money is its own save field, apart from the _money that HubVars changes.
            /// </summary>
            public void ModifyMoney(int delta) => GameDataManager.saveData._moneySidequest += delta;
        }

        public class HubGameData
        {
            public SidequestProgress sidequestProgress = new SidequestProgress();
        }

        // The mission in progress of the current campaign.
        public class MissionVars
        {
            public MissionLocationMenuData _memories = new MissionLocationMenuData();
            public string GetMissionID()
            {
                // The CAMPAIGN preference is -1 when unset, which yields an empty ID.
                int c = PlayerPrefs.GetInt("CAMPAIGN", -1);
                PlayerSaveData save = GameDataManager.saveData;
                // An empty ID comes back when there is no campaign, when the campaign index is
                // past the save's levels, or when the campaign's mission index is past its
                // missions. For example, mission[1] = 2 with two missions in level[1] gives "".
                return c < 0 || save.level.Length <= c || save.level[c].missions.Count <= save.mission[c] ? "" : save.level[c].missions[save.mission[c]].missionID;
            }
            public int GetNextMedalThreshold() => GameDataManager.GetMedalsRequiredForNextMission();
            public int GetNextMoneyLoreThreshold() => Singleton<GameData>.Instance.GetRequiredLoreMoneyForNextUnlock();
            public MissionLocationMenuData GetMemoriesMenuData() => _memories;
            public void UnlockMemories() => GameDataManager.saveData._memoriesLocationUnlocked = true;
            public void UnlockBar() => GameDataManager.saveData._barLocationUnlocked = true;
        }

        // The game values the stories use, read from and written to their homes.
        public class HubVars
        {
            public MissionVars _missionData = new MissionVars();
            /// <summary>
            /// Each def is kept at most once, because _MarkMaxRelationshipAsTriggered and
            /// _LockMaxRelationship check Contains before adding.
            /// </summary>
            public List<CharacterDef> _lockedMaxRelationships = new List<CharacterDef>();
            public List<CharacterDef> _triggeredMaxRelationships = new List<CharacterDef>();
            public bool eventActor;

            /// <summary>
            /// These properties are read-only views of the save data and the game data; writes go
            /// through the methods below.
            /// </summary>
            public int _money => GameDataManager.saveData._money;
            public int _moneyLore => GameDataManager.saveData._moneyLore;
            public bool _confessionalPassword => GameDataManager.saveData._confessionalPasswordKnown;
            public int _numTopPerformerTickets => GameDataManager.saveData._topPerformerTickets;
            public int NeonRank => Singleton<GameData>.Instance.GetNeonRank();
            public int NextRankThreshold => GameDataManager.GetMedalsRequiredForNextMission();
            // Medals won in the mission in progress.
            public int _medals
            {
                get
                {
                    int c = PlayerPrefs.GetInt("CAMPAIGN", -1);
                    PlayerSaveData save = GameDataManager.saveData;
                    // This is the same guard as GetMissionID, so a missing campaign or mission
                    // counts as 0 medals.
                    if (c < 0 || save.level.Length <= c || save.level[c].missions.Count <= save.mission[c]) return 0;
                    // Adds up every entry of the current mission's medals collection.
                    return save.level[c].missions[save.mission[c]].medals.Sum();
                }
            }
            /// <summary>
            /// A new dictionary is built on each read, and a value above zero becomes true; for
            /// example, 17 gives true and 0 gives false. Editing the result does not write back.
            /// </summary>
            public Dictionary<string, bool> dialogueVars => GameDataManager.hubVariables.ToDictionary(v => v.Key, v => v.Value > 0);

            public MissionVars _GetMissionData() => _missionData;
            /// <summary>
            /// The flag is stored as the integer 1 or 0 in the hub variables.
            /// </summary>
            public void SetHubVar(string id, bool value) => GameDataManager.SetHubVariable(id, value ? 1 : 0);
            public void ModifyMoney(int delta) => GameDataManager.saveData._money += delta;
            public void AddTopPerformerTickets(int count) => GameDataManager.saveData._topPerformerTickets += count;
            public void LearnConfessionalPassword() => GameDataManager.saveData._confessionalPasswordKnown = true;
            public void UnlockArchiveForLastMission()
            {
                int c = PlayerPrefs.GetInt("CAMPAIGN", -1);
                // archiveMission only ever rises: it takes the larger of its value and the
                // campaign's mission index minus one. For example, archive 3 with mission 2 stays
                // 3, and with mission 5 it becomes 4.
                if (c >= 0 && GameDataManager.saveData.mission.Length > c) GameDataManager.saveData.archiveMission = Math.Max(GameDataManager.saveData.archiveMission, GameDataManager.saveData.mission[c] - 1);
            }
            public void ModifyRelationship(string characterID, int delta) => GameDataManager.ModifyRelationshipXP(characterID, delta);
            public int GetRelationshipFromID(string characterID) => GameDataManager.GetRelationshipLevel(characterID);
            public void _MarkMaxRelationshipAsTriggered(CharacterDef def) { if (!_triggeredMaxRelationships.Contains(def)) _triggeredMaxRelationships.Add(def); }
            public void _LockMaxRelationship(CharacterDef def) { if (!_lockedMaxRelationships.Contains(def)) _lockedMaxRelationships.Add(def); }
            // Gives every item asset of that name: its save flags (hub variable ITEM_<id>) become unlocked and owned.
            public void GiveAllItemsByName(string itemName)
            {
                // FindObjectsOfTypeAll also returns loaded item assets that are not in any scene.
                foreach (ItemData item in Resources.FindObjectsOfTypeAll<ItemData>())
                {
                    // An item matches by its display name or by its id.
                    if (item.itemName != itemName && item.id != itemName) continue;
                    // A missing variable leaves bits at 0.
                    GameDataManager.hubVariables.TryGetValue("ITEM_" + item.id, out int bits);
                    // OR keeps the item's other flag bits; for example, an existing 4 becomes 4 |
                    // 1 | 16 = 21.
                    GameDataManager.SetHubVariable("ITEM_" + item.id, bits | 1 | 16);
                    // When several items match, this ends as the id of the last one the search
                    // returned.
                    ItemData.lastItemGotName = item.id;
                }
            }
        }

        public HubVars _vars = new HubVars();
        public MapSystem mapSys = new MapSystem();
        public CueManager _cueManager = new CueManager();
        public LocationSystem locationSystem = new LocationSystem();
        public AchievementController _achievementController = new AchievementController();
        public HubGameData gameData = new HubGameData();
        /// <summary>
        /// The fast-forward toggle sound, loaded from Resources on its first Resolve.
        /// </summary>
        public Cue cueFastForwardToggle = new Cue { id = "UI_FASTFORWARD_TOGGLE" };
        public GameObject loadingIcons;
        public AudioSource musicAudioSource;

        /// <summary>
        /// Returns null while no main menu exists.
        /// </summary>
        public LocationData _CurrentLocationData() => MainMenu._instance != null ? MainMenu._instance._currentLocation : null;

        public bool TryGetLocationPresetData(string locationID, out LocationData location)
        {
            // The ID comparison ignores case, and the first match wins.
            location = Resources.FindObjectsOfTypeAll<LocationData>().FirstOrDefault(l => string.Equals(l.locationID, locationID, StringComparison.OrdinalIgnoreCase));
            return location != null;
        }

        public IEnumerator ChangeLocation(string locationID, bool playNewLocationMusic, bool instant)
        {
            // An unknown location or a missing main menu ends the routine with nothing changed and
            // no sound.
            if (!TryGetLocationPresetData(locationID, out LocationData location) || MainMenu._instance == null) yield break;
            MainMenu._instance._currentLocation = location;
            // Music starts only when the caller asks for it and the location is not marked
            // noMusic, but the ambience below is set in every case.
            if (playNewLocationMusic && !location.noMusic) PlayMusicPremade(_cueManager.GetGlobalCueByID(location.musicID), true);
            PlayAmbience(location.ambienceID);
            // A change that is not instant takes one extra frame before the routine ends.
            if (!instant) yield return null;
        }

        public void PlayMusicPremade(Cue cue, bool loop)
        {
            // Without an audio source this does nothing, and the cue's clip is not loaded.
            if (musicAudioSource == null) return;
            musicAudioSource.clip = cue.Resolve();
            musicAudioSource.loop = loop;
            musicAudioSource.Play();
        }

        // The ambience track of the menu; none stops it.
        public void PlayAmbience(string ambienceID = null) => _musicLoopState.dialogueSource.menuAmbiance = ambienceID;

        /// <summary>
        /// Only the part of the ID before the first '&gt;' is used, trimmed; for example, "rei &gt;
        /// happy" looks up "rei".
        /// </summary>
        public ActorData _LookupActorData(string actorID, string emote, ActorData.ActorReaction reaction) => ActorData.GetActorData(actorID.Split('>')[0].Trim());

        /// <summary>
        /// The cutscene ID must match exactly, case included; null comes back when none does.
        /// </summary>
        public LocationCutsceneData _LookupLocationCutsceneData(string cutsceneID) => Resources.FindObjectsOfTypeAll<LocationCutsceneData>().FirstOrDefault(c => c.cutsceneID == cutsceneID);

        /// <summary>
        /// Every call loads all defs from that Resources folder and returns the first with a
        /// matching ID, or null.
        /// </summary>
        public CharacterDef _GetCharacterDef(string characterID) => Resources.LoadAll<CharacterDef>("Scriptable Objects/Character Defs").FirstOrDefault(c => c._characterID == characterID);

        /// <summary>
        /// A character with no def gets a cap of 0.
        /// </summary>
        public int GetCharacterRelationshipAlertBoxCap(string characterID) => _GetCharacterDef(characterID)?.RelationshipCap ?? 0;
    }
}
