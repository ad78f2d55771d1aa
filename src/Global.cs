using System.Collections.Generic;
using UnityEngine;

public static class Global {

    //Modes and flags
    public static bool hasPlaced = true;
    public static bool clientArrived;
    public static bool placementMode;
    public static bool placingFirst;
    public static bool placingLast;
    public static bool isPaused;
    public static bool isStopped;
    public static bool buildMode;
    public static bool destructionMode;
    public static bool parcelMode;
    public static bool clientPlacementCanceled;
    public static bool isClosed;
    public static bool creativeMode;

    //Game set-up
    public static int seed;
    public static int season;
    public static int timeFlow = 1;

    //Park state
    public static float currentTime = 450f; //Minutes since midnight
    public static int days = 1;
    public static float parcelPrice = 500f;
    public static float cash = parcelPrice + 1000f;
    public static float accumulated;
    public static int visitors;
    public static float rating;
    public static int restroomCapacity;
    public static int adultsCount;
    public static int childrenCount;
    public static Vector4 cameraPosition = new(0f, 10f, 0f, 0f); //Position and turn about the vertical axis

    public static List<int> parcels = new(); //Bought parcels
    public static List<Vector3> clients = new(); //Where each client stands
    public static List<Building> buildings = new(); //Placed buildings

    [System.Serializable]
    public class Building {
        public int[] buildingIndex; //Category and item in the placeables catalogue
        public Vector3 position;
    }
}
