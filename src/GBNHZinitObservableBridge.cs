/*
 * Turns GBNHZinit's load callback into an observable. The first call creates one shared Subject,
 * caches each loaded value in `last`, and attaches this component to the GBNHZinit object. When
 * that object is destroyed, the subject completes, the listener is removed, and the next call
 * starts over.
 */
using System;
using UniRx;
using UniRx.Triggers;
using UnityEngine;

public class GBNHZinitObservableBridge : ObservableTriggerBase
{
    private static Subject<bool> onDataLoaded;
    private static bool last;
    protected override void RaiseOnCompletedOnDestroy()
    {
        if (onDataLoaded != null)
        {
            GBNHZinit.RemoveOnLoadListener(Listener);
            onDataLoaded.OnCompleted();
            onDataLoaded = null;
        }
    }
    
    
    public static IObservable<bool> OnLoadAsObservable()
    {
        if (onDataLoaded == null)
        {
            onDataLoaded = new Subject<bool>();
            FindObjectOfType<GBNHZinit>().gameObject.AddComponent(typeof(GBNHZinitObservableBridge));
            onDataLoaded.Subscribe(x => last = x);
            GBNHZinit.AddOnLoadListener(Listener);
        }
        // After loading, callers get the cached value at once; before loading, they get only the
        // next value.
        return !GBNHZinit.isLoaded ? onDataLoaded.Take(1) : Observable.Return(last);
    }

    private static void Listener( bool b )
    {
        onDataLoaded.OnNext(b);
    }
}
