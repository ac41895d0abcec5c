/*
 * A scene-surviving singleton hands out PIP positions, colours and hat materials from pools: each
 * get removes the first entry and the matching return appends it, so returned items are handed out
 * last.
 */
using System.Collections.Generic;
using UnityEngine;

public class PersistentPlayer : MonoBehaviour
{
    public static PersistentPlayer Instance;

    List<Vector3> AvailPIPS = new List<Vector3>();
    List<Color32> AvailColors = new List<Color32>();
    List<Material> AvailMats = new List<Material>();

    [SerializeField] private Material[] pirateHatMats;
    void Start()
    {
        // Four screen positions, one per quadrant, fill the pool; a fifth getAvailPIP without a
        // return throws because the list is empty.
        AvailPIPS.Add(new Vector3(-225, 125, 0));
        AvailPIPS.Add(new Vector3(225, -125, 0));
        AvailPIPS.Add(new Vector3(-225, -125, 0));
        AvailPIPS.Add(new Vector3(225, 125, 0));

        foreach (Material mat in pirateHatMats) { AvailMats.Add(mat); }
    }

    public Vector3 getAvailPIP()
	{
        Vector3 val = AvailPIPS[0];
        AvailPIPS.RemoveAt(0);
        return val;
    }

    public Material getAvailMat() {
        Material val = AvailMats[0];
        AvailMats.RemoveAt(0);
        return val;
    }

    public Color32 getAvailColor()
	{
        Color32 val = AvailColors[0];
        AvailColors.RemoveAt(0);
        return val;
    }

    public void returnPIPtoList(Vector3 pipPOS) { AvailPIPS.Add(pipPOS); }
    public void returnColorToList(Color32 color) { AvailColors.Add(color); }

    public void returnMatToList(Material mat) { AvailMats.Add(mat); }

    void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(this.gameObject);

        // Players already under this object at startup are marked alive; a duplicate copy returns
        // before this, so its children are never touched.
        TopDownPlayerController[] players = this.GetComponentsInChildren<TopDownPlayerController>();

		foreach (TopDownPlayerController player in players)
		{
            player.setAlive();
        }
    }
}
