/*
 * Keeps timed gameplay modifiers keyed by id, each stored in PlayerPrefs as JSON under "granted_"
 * plus the id. Saved modifiers are read back lazily on the first SetModifier or IsModifierActive
 * call, and only ids in Allowed are restored. A modifier counts as active while its start time
 * plus its duration in hours is later than the current UTC time.
 */
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;
using System;

public class GameplayModifiers : MonoSingletonSelfGenerating <GameplayModifiers> {

    public const string Unlock_All_Machines = "mod_unlock_all_machines";
    public const string House_Prize = "mod_2x_house_prize";
    public const string Tournaments_Double_Prize = "";
    private static List<string> Allowed = new List<string>(){Unlock_All_Machines, House_Prize, Tournaments_Double_Prize};
    private const string granted_key = "granted_";
    private Dictionary<string, Modifier> active_modifiers = new Dictionary<string, Modifier>();
    private bool loaded;

    void Awake() {
        DontDestroyOnLoad(gameObject);
    }

    public void SetModifier(string id, System.Int32 hours) {
        if (!loaded) Load();
        // Setting an existing id restarts it: the start becomes now and the duration is replaced,
        // not added to.
        if (!active_modifiers.ContainsKey(id)) active_modifiers.Add(id, new Modifier());
        active_modifiers[id].id = id;
        active_modifiers[id].started = DateTime.UtcNow;
        active_modifiers[id].duration = hours;
        // amount is never set here, so a new entry saves 0.
        active_modifiers[id].Save();
        PlayerPrefs.Save();
    }

    public bool IsModifierActive(string modifierId) {
        if (!loaded) Load();
        if (!active_modifiers.ContainsKey(modifierId))
            return false;
        return active_modifiers[modifierId].Active;
    }

    private void Load() {
        foreach (var item in Allowed) {
            // Ids never granted have no key and are skipped, so IsModifierActive returns false for
            // them.
            if (!PlayerPrefs.HasKey(granted_key + item)) continue;
            active_modifiers.Add(item, new Modifier(PlayerPrefs.GetString(granted_key + item)));
        }
        loaded = true;
    }

    private class Modifier {
        public string id { get; set; }
        public System.Int32 duration { get; set; }
        public System.Int32 amount { get; set; }
        public DateTime started { get; set; }
        public bool Active {
            get {
                // Started at 10:00 UTC with duration 24, it stays active until 10:00 UTC the next
                // day; a duration of 0 is inactive at once.
                return started.AddHours(duration) > DateTime.UtcNow;
            }
        }

        public Modifier() { }
        public Modifier(string serializedJson) {
            Decode(serializedJson);
        } 

        public void Save() {
            PlayerPrefs.SetString(granted_key + id, Encode());
        }

        private void Decode(string jsonString) {
            Dictionary<string, object> info = Json.Deserialize(jsonString) as Dictionary<string, object>;
            this.id = info.ContainsKey("id") ? info["id"].ToString() : null;
            this.duration = info.ContainsKey("duration") ? System.Int32.Parse(info["duration"].ToString()) : 0;
            this.amount = info.ContainsKey("amount") ? System.Int32.Parse(info["amount"].ToString()) : 0;
            // A record without "started" is dated seven days back, so it reads inactive unless its
            // duration exceeds 168 hours.
            this.started = info.ContainsKey("started") ? DateTime.Parse(info["started"].ToString()) : DateTime.UtcNow.AddDays(-7);
        }

        private string Encode() {
            Dictionary<string, string> info = new Dictionary<string, string>();
            info.Add("id", this.id);
            info.Add("duration", this.duration.ToString());
            info.Add("amount", this.amount.ToString());
            info.Add("started", this.started.ToString());
            return Json.Serialize(info);
        }  
    }
}
