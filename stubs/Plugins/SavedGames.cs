// Stand-in for the cloud saved-games service: named byte blobs kept per signed-in account.
using System.Collections.Generic;
using UnityEngine;

public static class SavedGames
{
    static Dictionary<(string, string), byte[]> store = new Dictionary<(string, string), byte[]>();

    // Null when nothing is stored under that name for the account.
    public static byte[] Read(string name)
    {
        byte[] data;
        store.TryGetValue((Social.localUser.id, name), out data);
        return data;
    }

    public static void Write(string name, byte[] data) { store[(Social.localUser.id, name)] = (byte[])data.Clone(); }

    public static void Clear() { store.Clear(); }
}
