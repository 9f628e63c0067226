/*
 * Draws a centered IMGUI window that drives an engine sound event. A toggle starts or stops the
 * event, and sliders pick the target RPM and load. Every window pass pushes the current RPM and
 * load to Fabric.SoundPack.Engine. By default the current values copy the sliders. In the simple
 * engine model RPM eases toward its target and load is derived from how far RPM still has to
 * climb. All of this runs inside the window callback, which Unity can invoke several times per
 * frame, so smoothing advances per GUI pass, not per second.
 */
using UnityEngine;

public class EnginePreviewer : MonoBehaviour
{
    public string eventName=string.Empty;
    public float _maxRpm=6000f;
    public float _minRpm;
    public float _maxLoad=1;
    public float _minLoad;

    public float rpmSmooth=0.1f;
    public float loadSmooth=0.1f;
    public float targetRpm=1000f;
    public bool simpleEngineModel;
    bool isPlaying = true;

    private float currentRpm;
    public float targetLoad;
    private float currentload;


    /// <summary>
    /// Starts false while isPlaying starts true, so the first window pass sees a change and starts
    /// the event.
    /// </summary>
    bool prevIsPlaying;

    void DoMyWindow(int windowID)
    {
        GUILayout.Space(20);

        GUILayout.BeginHorizontal();
        isPlaying = GUILayout.Toggle(isPlaying, isPlaying ? "Stop Engine" : "Start Engine", "Button");
        // Acting only on a change sends Start or Stop once per toggle rather than on every GUI
        // pass.
        if(isPlaying != prevIsPlaying) {
            if(isPlaying) {
            	Fabric.SoundPack.Engine.Start( eventName );
                // reset values upon cranking up
                currentRpm = 0;
                currentload = 0;
            } else {
	            Fabric.SoundPack.Engine.Stop( eventName );
            }
            prevIsPlaying = isPlaying;
        }
        
        GUILayout.EndHorizontal();
        GUILayout.Space(20);
        GUILayout.BeginHorizontal("Box");
        GUILayout.Label("RPM: ", GUILayout.MaxWidth(100.0f));
        targetRpm = GUILayout.HorizontalSlider(targetRpm, _minRpm, _maxRpm);
        GUILayout.Label(targetRpm.ToString("F2"), GUILayout.MaxWidth(64.0f));
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal("Box");
        GUILayout.Label("Load: ", GUILayout.MaxWidth(100.0f));
        if(!simpleEngineModel) {
            targetLoad = GUILayout.HorizontalSlider(targetLoad, 0f, 1f);
            GUILayout.Label(targetLoad.ToString("F2"), GUILayout.MaxWidth(64.0f));
        } else { 
            // In the simple model this slider only displays the derived load, and its return value
            // is discarded.
            GUILayout.HorizontalSlider(currentload, 0f, 1f);
            GUILayout.Label(currentload.ToString("F2"), GUILayout.MaxWidth(64.0f));
        }
        GUILayout.EndHorizontal();

        GUILayout.Space(10);
        simpleEngineModel = GUILayout.Toggle(simpleEngineModel, "Simple Engine Model");

        if(simpleEngineModel) {
            GUILayout.BeginHorizontal("Box");
            GUILayout.Label("RPM Smooth: ", GUILayout.MaxWidth(100.0f));
            rpmSmooth = GUILayout.HorizontalSlider(rpmSmooth,0,1);
            GUILayout.Label(rpmSmooth.ToString("F2"), GUILayout.MaxWidth(64.0f));
            GUILayout.EndHorizontal();

            GUILayout.BeginHorizontal("Box");
            GUILayout.Label("Load Smooth: ", GUILayout.MaxWidth(100.0f));
            loadSmooth = GUILayout.HorizontalSlider(loadSmooth, 0f, 0.01f);
            GUILayout.Label(loadSmooth.ToString("F3"), GUILayout.MaxWidth(64.0f));
            GUILayout.EndHorizontal();

            // Moves RPM a fixed fraction of the remaining gap each pass: with rpmSmooth 0.1,
            // current 1000 and target 3000, it becomes 1200, then 1380.
            currentRpm += (targetRpm - currentRpm) * rpmSmooth;
            // The load goal grows with the remaining RPM gap and is not clamped. A gap of 1800
            // gives (18+1)*0.5 = 9.5, no gap gives 0.5, and a gap of -100 or below gives 0 or
            // less.
            float correct = ((targetRpm-currentRpm)*0.01f+1)*0.5f;

            currentload += (correct - currentload) * loadSmooth;

        } else { 
            currentRpm = targetRpm;
            currentload = targetLoad;
        }


        
		Fabric.SoundPack.Engine.SetRPM( eventName, currentRpm );
        Fabric.SoundPack.Engine.SetLoad( eventName, currentload );

    }

    void Start() {
        isPlaying = true;
    }

	void OnGUI()
	{
		// Only the size matters, because the position is recentered from the screen size on every
		// call.
		var windowRect = new Rect(350, 250, 500, 400);
        windowRect.x = (Screen.width - windowRect.width) / 2f;
        windowRect.y = (Screen.height - windowRect.height) / 2f;
        GUI.Window(0, windowRect, DoMyWindow, eventName + " - Fabric Powered Sound Pack");
	}
}
