/*
 * Plays a scripted session. It points persistentDataPath at a new temp folder, so PlayerManager
 * finds no player.json and starts a new player, then registers both scene builders and loads Map.
 * It closes the announcement, clicks over House and checks for a Player, then taps the Rock and
 * prints the player's position and stacks. The helpers at the end find objects by name and resolve
 * services from whichever SceneContext the loaded scene holds.
 */
using System;
using System.IO;
using System.Linq;
using Survival.Controllers;
using Survival.Map;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Zenject;

// Does Unity's part on the stand-in engine: loads the Map scene, plays a short session through it and
// the Game scene, and prints what happens.
Application.persistentDataPath = Directory.CreateTempSubdirectory("survival").FullName;
// Registration comes before LoadScene, which is given these same scene names.
Scenes.Register();
SceneManager.LoadScene("Map");
Host.Step(2);

Console.WriteLine($"Map: announcement open: {Shown("AnnounceWindow")}");
Press("Close");
Console.WriteLine($"Map: announcement open after Close: {Shown("AnnounceWindow")}");
Console.WriteLine($"Map: locations: {string.Join(", ", Resolve<LocationFactory>().GetLocations().Select(x => x.Uid))}");

Host.Step(10);
Host.Click(new Vector2(200, 300));
Host.Step();
Console.WriteLine($"House clicked; scene now has a player: {GameObject.Find("Player") != null}");

Host.Step(2);
// Resource in Scenes creates each tagged object with no children, so this lists the resources that
// have since had something parented under them.
Console.WriteLine($"Game: marked: {string.Join(", ", GameObject.FindGameObjectsWithTag("Resources").Where(x => x.transform.childCount > 0).Select(x => x.name))}");
Host.Tap(new Vector2(406, 300));
Host.Step(30);
Console.WriteLine($"Game: after a tap on the Rock, player at {GameObject.Find("Player").transform.position}, Rock left: {GameObject.Find("Rock") != null}, stacks: {Stacks()}");

static T Resolve<T>() => UnityEngine.Object.FindObjectOfType<SceneContext>().Container.Resolve<T>();
static bool Shown(string name) => GameObject.Find(name) != null;
static void Press(string button) => GameObject.Find(button).GetComponent<Button>().onClick.Invoke();
// Resolve reaches the loaded scene's container, so in Game this is GameInstaller's own
// PlayerManager: what it read from player.json plus anything Put since, because Put does not save.
static string Stacks() => string.Join(", ", Resolve<PlayerManager>().GetPlayerJson().Stacks.Select(x => $"{x.U} {x.A}"));
