// The host's part, as BepInEx and Unity play it: GrimoraMod's replacement is loaded first, then NorveFen
// (a GameObject, AddComponent, which calls Awake), and one FixedUpdate tick runs.
using GrimoraMod;
using NorveFen;
using UnityEngine;

GameObject manager = new GameObject("BepInEx_Manager");
manager.AddComponent<GrimoraPlugin>();
manager.AddComponent<Plugin>();
HostLoop.Tick();
