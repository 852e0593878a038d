/*
 * When the scene starts, this begins a new Everyplay recording capped at two minutes and stops any
 * recording already running first; it does nothing if the device lacks support.
 */
using UnityEngine;

public class EveryplayMy : MonoBehaviour {

    void Start() {
        //Only record if Everyplay is supported on this device.
        if (Everyplay.IsSupported() && Everyplay.IsRecordingSupported()) {
            // If recording isn't ready yet, this check is made only once and is not retried.
            if (Everyplay.IsReadyForRecording()) {
                //Stop recording if already recording
                if (Everyplay.IsRecording()) {
                    Everyplay.StopRecording();
                }

                //Set maximum video length in munutes (0-10, 0 = default)
                Everyplay.SetMaxRecordingMinutesLength(2);

                //Go ahead and start recording.
                Everyplay.StartRecording();
            }
        }
    }
}
