using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A room of the house, with the characters that stand in it.
/// </summary>
public class Room : MonoBehaviour {
    public int RoomNumber;
    public List<Character> characters = new List<Character>();

    public void OnCharacterLeft(Character character) {
        characters.Remove(character);
    }
}
