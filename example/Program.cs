using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;

// Starts the arena, then reads typed lines: "<device> <control> <x> [<y>]" (devices keyboard, pad0,
// pad1), "wait <seconds>" or "quit", and prints one status line after each.
Scenes.Start();
Engine.Frame();
Console.WriteLine(Scenes.Status());
for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
{
 var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
 try
 {
  var n = words.Skip(words[0] == "wait" ? 1 : 2).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
  if (words[0] == "wait")
   Scenes.Wait(n[0]);
  else
   (words[0] == "keyboard" ? Scenes.keyboard : (InputDevice)Gamepad.all[int.Parse(words[0][3..])])
    .Set(words[1], n.Length > 1 ? new Vector2(n[0], n[1]) : n[0]);
 }
 catch (Exception e)
 {
  Console.WriteLine(e.Message);
 }
 Console.WriteLine(Scenes.Status());
}
