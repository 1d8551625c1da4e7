/*
 * Fills a progress bar bound to the UI over time and then loads the next scene. Level1Context
 * exposes Progress and LoadingText as bindable properties. The view receives the context in Awake,
 * before Start begins writing to it.
 */
using UnityEngine;
using System.Collections;
using EZData;

public class Level1Context: Context
{
    readonly Property<float> _privateProgressProperty = new Property<float>();
    public Property<float> ProgressProperty
    {
        get { return _privateProgressProperty; }
    }
    public float Progress
    {
        get { return ProgressProperty.GetValue(); }
        set { ProgressProperty.SetValue(value); }
    }

    readonly Property<string> _privateLoadingTextProperty = new Property<string>();
    public Property<string> LoadingTextProperty
    {
        get { return _privateLoadingTextProperty; }
    }
    public string LoadingText
    {
        get { return LoadingTextProperty.GetValue(); }
        set { LoadingTextProperty.SetValue(value); }
    }
}

public class Level1 : MonoBehaviour {

    public NguiRootContext View;
    public Level1Context Context;

    void Awake()
    {
        Context = new Level1Context();
        View.SetContext(Context);
    }

    IEnumerator Start()
    {
        float progress = 0;
        while (progress<1)
        {
            // Progress grows by the seconds elapsed, so the bar fills in about one second and may
            // end slightly above 1 before Level2 loads.
            progress += Time.deltaTime*1;
            Context.Progress = progress;
            yield return null;
        }
        Application.LoadLevel("Level2");
    }
}
