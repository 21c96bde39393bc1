/*
 * Reads the cup features from the binary save when one exists, otherwise from the JSON text asset
 * in Resources. A change rewrites the whole array to the save, so every later read uses it.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The features of each cup tournament: first from the shipped TournamentsFeatures data, then as
/// the player's cups change them (their last result), kept across runs.
/// </summary>
public class TournamentsStorage
{
    private const string FeaturesResourcePath = "TournamentsFeatures";
    private const string FeaturesSavePath = "Tournaments_save.binary";

    public static TournamentsStorage Instance { get; } = new TournamentsStorage();

    public CupFeatures GetCupFeature(Tournament tournament)
    {
        // First throws when no entry has the asked tournament type.
        return LoadCupFeatures().First(v => v.TournamentType == tournament);
    }

    public void SetCupFeature(CupFeatures cupFeatures)
    {
        var features = LoadCupFeatures();
        var index = Array.FindIndex(features, v => v.TournamentType == cupFeatures.TournamentType);
        // Stored as a new copy made by the CupFeatures constructor; an unknown tournament type
        // gives index -1, which the array write rejects.
        features[index] = new CupFeatures(cupFeatures);
        DataManagingUtility<CupFeatures[]>.SaveDataWithBinarryFormatter(features, FeaturesSavePath);
    }

    private static CupFeatures[] LoadCupFeatures()
    {
        if (DataManagingUtility<CupFeatures[]>.DataExists(FeaturesSavePath))
            return DataManagingUtility<CupFeatures[]>.LoadDataWithBinarryFormatter(FeaturesSavePath);
        var text = DataManagingUtility<TextAsset>.LoadDataFromResources<TextAsset>(FeaturesResourcePath).text;
        return JsonUtility.FromJson<TournamentsFeaturesData>(text).Cups;
    }

    [Serializable]
    private class TournamentsFeaturesData
    {
        public CupFeatures[] Cups;
    }
}
