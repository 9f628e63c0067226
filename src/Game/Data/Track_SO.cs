/*
 * A ScriptableObject asset holding one Track. GameProgress copies its jsonProperties.id into each
 * new TrackSaveData.
 */
using System;
using UnityEngine;

/// <summary>
/// A track asset.
/// </summary>
public class Track_SO : ScriptableObject
{
    public Track track;
}

[Serializable]
public class Track
{
    public TrackName trackName;
    public WorldName worldName;
    public RaceType raceType;
    public TrackJsonProperties jsonProperties = new TrackJsonProperties();
}

[Serializable]
public class TrackJsonProperties
{
    public int id;
}
