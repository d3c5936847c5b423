/*
 * Holds a fixed, nested table of wave data and hands it out through getInfos. The table has two
 * waves, each with a name, a delta_time and a monsters array. Each monster entry gives a name, a
 * time and a left or right position.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class Infos : MonoBehaviour
{
    /// <summary>
    /// The top-level table has one key, waves. Its values are stored as object, so readers must
    /// cast: the time and delta_time entries are float, and name and position are strings.
    /// </summary>
    public Hash infos;

    public Infos()
    {
        // The table is built in the constructor, so every instance starts with the same data.
        // Within each wave the monster times run in nondecreasing order: 0 to 10 in wave 1 and 0
        // to 3.5 in wave 2.
        infos = new Hash {
            { "waves", new Hash[] 
                { new Hash { 
                    { "name", "wave 1" }, { "delta_time", 3f }, {
                        "monsters", new Hash[] {
                            new Hash { { "name", "Cha_Slime" }, { "time", 0f }, { "position", "left" }},
                            new Hash { { "name", "Cha_Slime" }, { "time", 0f }, { "position", "right" }},
                            new Hash { { "name", "Cha_Slime" }, { "time", 4f }, { "position", "left" }},
                            new Hash { { "name", "Cha_Slime" }, { "time", 4f }, { "position", "right" }},
                            new Hash { { "name", "Cha_Slime" }, { "time", 8f }, { "position", "right" }},
                            new Hash { { "name", "Cha_Slime" }, { "time", 9f }, { "position", "left" }},
                            new Hash { { "name", "Cha_Slime" }, { "time", 10f }, { "position", "left" }},
                        }
                    }}, 
                    new Hash { 
                        { "name", "wave 2" }, { "delta_time", 3f }, {
                            "monsters", new Hash[] {
                                new Hash { { "name", "Cha_Slime" }, { "time", 0f }, { "position", "left" }},
                                new Hash { { "name", "Cha_Slime" }, { "time", 0f }, { "position", "right" }},
                                new Hash { { "name", "Cha_Slime" }, { "time", 0.5f }, { "position", "left" }},
                                new Hash { { "name", "Cha_Slime" }, { "time", 0.5f }, { "position", "right" }},
                                new Hash { { "name", "Cha_Slime" }, { "time", 2f }, { "position", "right" }},
                                new Hash { { "name", "Cha_Slime" }, { "time", 2.5f }, { "position", "left" }},
                                new Hash { { "name", "Cha_Slime" }, { "time", 3.5f }, { "position", "left" }},
                            }
                        }
                    }
            } }
        };
    }

    /// <summary>
    /// Returns the stored Hash itself, not a copy, so any change a caller makes to it shows up in
    /// infos.
    /// </summary>
    public virtual Hash getInfos() => infos;

    /// <summary>
    /// Start, Update and Main have empty bodies and are virtual, so a subclass can override them.
    /// </summary>
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
