// Stand-in for the Google Analytics plug-in: no analytics service; it prints the screen logged.
using System;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour {
    public void LogScreen(string title) => Console.WriteLine("Analytics screen: " + title);
}
