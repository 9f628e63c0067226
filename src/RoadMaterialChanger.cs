/*
 * Swaps road meshes between high- and low-quality materials. Awake gathers every active child
 * MeshRenderer whose layer is in the mask, checks the setup in debug mode, and then picks
 * materials from the device tier. Low-tier devices are forced to low materials once. Mid tier and
 * above follow the saved quality setting, and the OnSettingsChanged event reapplies that setting
 * while the component is enabled. Swaps match shared materials by exact reference against the
 * dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadMaterialChanger : MonoBehaviour
{
    public LayerMask layer;
    List<MeshRenderer> roadMeshes;
    /// <summary>
    /// Used only by the debug check, which tests whether bit 10 of the mask is set.
    /// </summary>
    private int roadLayerInt = 10;

    //1- high material
    // low material
    [System.Serializable]
    public class HiLowMatDict : AdvancedInspector.UDictionary<Material, Material>
    {
    };

    /// <summary>
    /// Each key is a high material and its value is the matching low one; ChangeMat looks them up
    /// in both directions.
    /// </summary>
    public HiLowMatDict hiLowMatDict;

    void Awake()
    {
        FindAllRoadMeshes();
        CheckIfItemsExist();

        if (GameSettingsManager.Instance.DeviceTier >= DeviceScore.mid)
            SetQualitySettings();
        else
            ChangeRoadMaterialToLow(true);
    }


    void OnEnable()
    {
        EventManager.OnSettingsChanged += SetQualitySettings;
    }

    void OnDisable()
    {
        EventManager.OnSettingsChanged -= SetQualitySettings;
    }
   

    void CheckIfItemsExist()
    {
        if (TDebug.DebugModeOn)
        {
            // OR-ing the road bit into the mask leaves the mask unchanged only when that bit is
            // already set, so a mask that includes layer 10 passes.
            if (layer != (layer | (1 << roadLayerInt)))
            {
                Debug.LogError("Layer, Road olarak secilmemis!!!!");
            }
            if (hiLowMatDict.Count == 0)
            {
                Debug.LogError("road Material  tanimlanmamis!!!");
            }
        }
    }
    void ChangeRoadMaterialToLow(bool changeToLow)
    {

        // Checking the current state first avoids rebuilding the material arrays when the meshes
        // already use the requested set.
        if (changeToLow == true && IsCurrentMatLowQuality() == false)
        {
            ChangeMat(true);
        }
        else if (changeToLow == false && IsCurrentMatLowQuality() == true)
        {
            ChangeMat(false);
        }

    }

    void ChangeMat(bool changeToLow)
    {
        foreach (var mesh in roadMeshes)
        {
            // Each slot starts from its current shared material, so slots with no dictionary match
            // keep what they had.
            Material[] matArray = new Material[mesh.sharedMaterials.Length];

            for (int i = 0; i < mesh.sharedMaterials.Length; i++)
            {

                matArray[i] = mesh.sharedMaterials[i];
                foreach (var pair in hiLowMatDict)
                {
                    if (changeToLow == true)
                    {
                        // Matching is by exact reference, so only the material assets listed in
                        // the dictionary are swapped.
                        if (object.ReferenceEquals(pair.Key, mesh.sharedMaterials[i]))
                        {
                            matArray[i] = pair.Value;
                        }
                    }
                    else
                    {
                        if (object.ReferenceEquals(pair.Value, mesh.sharedMaterials[i]))
                        {
                            matArray[i] = pair.Key;
                        }
                    }
                }
            }

            mesh.materials = matArray;
        }
    }

    /// <summary>
    /// Inspects only the first road mesh: it counts as low quality if any of its shared materials
    /// equals a dictionary value. This assumes all road meshes are in the same state.
    /// </summary>
    bool IsCurrentMatLowQuality()
    {
        for (int i = 0; i < roadMeshes[0].sharedMaterials.Length; i++)
        {
            foreach (var pair in hiLowMatDict)
            {
                if (roadMeshes[0].sharedMaterials[i] == pair.Value)
                    return true;
            }
        }

        return false;
    }



    /// <summary>
    /// Does nothing below mid tier, so those devices stay on low materials when settings change. A
    /// saved setting of 0 means low, and any other value means high.
    /// </summary>
    public void SetQualitySettings()
    {
        if (GameSettingsManager.Instance.DeviceTier >= DeviceScore.mid)
        {
            int qSetting = SaveManager.GetQualitySettingSetting();


            if (qSetting == 0)
            {
                ChangeRoadMaterialToLow(true);
            }
            else
            {
                ChangeRoadMaterialToLow(false);
            }
        }
    }


    /// <summary>
    /// A renderer is collected when its GameObject's layer bit is in the mask.
    /// GetComponentsInChildren includes this object's own Transform and, by default, only active
    /// objects.
    /// </summary>
    List<MeshRenderer> FindAllRoadMeshes()
    {
        roadMeshes = new List<MeshRenderer>();

        Transform[] roadCandidateTransforms = gameObject.GetComponentsInChildren<Transform>();

        for (int i = 0; i < roadCandidateTransforms.Length; i++)
        {
            if (layer == (layer | (1 << roadCandidateTransforms[i].gameObject.layer)))
            {
                if (roadCandidateTransforms[i].GetComponent<MeshRenderer>() != null)
                {
                    roadMeshes.Add(roadCandidateTransforms[i].GetComponent<MeshRenderer>());
                }
            }
        }

        if (roadMeshes.Count == 0)
        {
            Debug.LogError("Hic Road layerli gameObject bulunamadi!!!!");
            return null;
        }
        return roadMeshes;
    }
}
