// Stand-in for the Google Play Games controller of the Android plug-in: no sign-in service; a
// sign-in is tried and finds no account. scoreToSubmit holds the leaderboard score.
using System;
using UnityEngine;

public class PlayServiceExample : MonoBehaviour {
    public int scoreToSubmit;

    public void ConncetButtonPress() => Console.WriteLine("Play Games sign-in tried: no account on this machine");
}
