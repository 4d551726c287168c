/*
 * Builds small levels of rooms joined by gates, then checks the route points CoordinatesGenerator
 * returns between rooms and the room order DragonAI gives a goblin; each test builds its level
 * before looking rooms up.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The room graph the turns rest on: waypoints through a gate, and a goblin's ranking of rooms.
/// </summary>
public class RoomTests
{
    /// <summary>
    /// Finds a room by name, so it is used only after Game.PlayLevel has built the level.
    /// </summary>
    static GameObject R(string name) => Game.Find(name);

    [Fact]
    public void Waypoints_line_up_on_the_gate_then_cross_it()
    {
        Game.PlayLevel(() =>
        {
            GameObject a = Level.Room("A", 0, 0), b = Level.Room("B", 4, 0), c = Level.Room("C", 0, 4);
            Level.Gate(a, b, "BlueGate", true).At(2, 1);
            Level.Gate(a, c, "RedGate", true).At(1, 2);
            Level.Player(a);
        });

        ArrayList throughUpright = CoordinatesGenerator.GetCoordinatesToRoom(R("A"), R("B"));
        ArrayList throughFlat = CoordinatesGenerator.GetCoordinatesToRoom(R("A"), R("C"));

        // From A (0,0) through the gate at (2,1), y moves to 1, the route crosses to (4,1), then
        // ends on B's (4,0).
        Assert.Equal(new[] { new Vector2(0, 1), new Vector2(4, 1), new Vector2(4, 0) }, throughUpright.Cast<Vector2>());
        Assert.Equal(new[] { new Vector2(1, 0), new Vector2(1, 4), new Vector2(0, 4) }, throughFlat.Cast<Vector2>());
        Game.NoErrors();
    }

    [Fact]
    public void A_goblin_ranks_rooms_by_closed_doors_then_by_path_length_to_the_player()
    {
        // P - R1 - R2 (goblin) - R3, and R3 back to P through a closed gate.
        Game.PlayLevel(() =>
        {
            GameObject p = Level.Room("P", 0, 0), r1 = Level.Room("R1", 4, 0), r2 = Level.Room("R2", 4, 4), r3 = Level.Room("R3", 0, 4);
            Level.Gate(p, r1, "BlueGate", true);
            Level.Gate(r1, r2, "BlueGate", true);
            Level.Gate(r2, r3, "BlueGate", true);
            Level.Gate(r3, p, "RedGate", false);
            Level.Player(p);
        });

        ArrayList ranked = new DragonAI().getRoomsToMove(R("R2"));

        // R1 is one open gate from P and R2 is two; R3 ranks last because its direct way to P is
        // the closed RedGate.
        Assert.Equal(new[] { "R1", "R2", "R3" }, ranked.Cast<GameObject>().Select(g => g.name));
        Game.NoErrors();
    }
}
