// The start: the player's part of the engine. It plays the scene from standard input, one line a
// frame naming the keys held (a leading number repeats the line that many frames), and prints the
// player's place, the HUD texts and the equipped item after each line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Engine.AddScene("Dungeon", DungeonScene.Build);
Engine.AddScene("CustomLevel", DungeonScene.Build);
UnityEngine.Random.InitState(1);
SceneManager.LoadScene("Dungeon");
Engine.Step();

// Stands in for the walk animation: the sprite faces the last arrow held, while the Animator runs.
var facing = new Dictionary<KeyCode, string>
{
    [KeyCode.DownArrow] = "link_sprites_0",
    [KeyCode.LeftArrow] = "link_sprites_1",
    [KeyCode.UpArrow] = "link_sprites_2",
    [KeyCode.RightArrow] = "link_sprites_3",
};

string line;
while ((line = Console.ReadLine()) != null)
{
    List<string> words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
    int frames = 1;
    if (words.Count > 0 && int.TryParse(words[0], out int count))
    {
        frames = count;
        words.RemoveAt(0);
    }
    var keys = new List<KeyCode>();
    foreach (string word in words)
    {
        if (Enum.TryParse(word, out KeyCode key) && !char.IsDigit(word[0]))
        {
            keys.Add(key);
        }
        else
        {
            Console.WriteLine("unknown key: " + word);
        }
    }
    for (int i = 0; i < frames; i++)
    {
        Engine.Step(keys.ToArray());
        KeyCode arrow = keys.LastOrDefault(facing.ContainsKey);
        if (arrow != KeyCode.None && DungeonScene.player.GetComponent<Animator>().enabled)
        {
            DungeonScene.player.GetComponent<SpriteRenderer>().sprite = DungeonScene.Sprite(facing[arrow]);
        }
    }
    Image item = DungeonScene.item_image;
    Console.WriteLine($"frame {Engine.frameCount}: player {(Vector2)DungeonScene.player.transform.position}"
        + $" | {DungeonScene.health_text.text} | {DungeonScene.keys_text.text} | {DungeonScene.rupees_text.text}"
        + $" | item: {(item.sprite ? item.sprite.name : "none")}");
}
