/*
 * Builds, on first use, a static table of nineteen fixed screen sizes whose first entry has width
 * and height 0. GetList and GetResolution each build the table if it is still null and then read
 * from it. GetResolution indexes directly, so its index must be 0 to 18.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class ResolutionList
{

    /// <summary>
    /// Public and writable; it stays null until either getter is first called.
    /// </summary>
    public static List<Resolution> resolutionList;

    public static List<Resolution> GetList()
    {
        // Built only once. Later calls return the same list object, so any change a caller makes
        // is seen by every later caller.
        if (resolutionList == null)
        {
            InitResolutions();
        }
        return resolutionList;
    }

    public static Resolution GetResolution(int index)
    {
        if (resolutionList == null)
        {
            InitResolutions();
        }
        return resolutionList[index];
    }

    private static void InitResolutions()
    {
        resolutionList = new List<Resolution>();

        

        #region Settings

        // Automatically set Resolution

        Resolution r001 = new Resolution();
        // SettingsManager.SetFullscreen treats a stored width or height of 0 as a request to use
        // the display's current resolution.
        r001.width = 0;
        r001.height = 0;

        // 1024 x 768p
        Resolution r002 = new Resolution();
        r002.width = 1024;
        r002.height = 768;
        // 1152 x 864p
        Resolution r003 = new Resolution();
        r003.width = 1152;
        r003.height = 864;
        // 1280 x 720p		
        Resolution r004 = new Resolution();
        r004.width = 1280;
        r004.height = 720;
        Resolution r004b = new Resolution();
        r004b.width = 1280;
        r004b.height = 800;
        // 1280 x 960p
        Resolution r005 = new Resolution();
        r005.width = 1280;
        r005.height = 960;
        // 1280 x 1024p
        Resolution r006 = new Resolution();
        r006.width = 1280;
        r006.height = 1024;
        // 1360 x 768p
        Resolution r007 = new Resolution();
        r007.width = 1360;
        r007.height = 768;
        //1366 x 768p
        Resolution r008 = new Resolution();
        r008.width = 1366;
        r008.height = 768;
        // 1400 x 1050p
        Resolution r009 = new Resolution();
        r009.width = 1400;
        r009.height = 1050;
        // 1440 x 1050p
        Resolution r010 = new Resolution();
        r010.width = 1440;
        r010.height = 1050;
        // 1440 x 900p
        Resolution r011 = new Resolution();
        r011.width = 1440;
        r011.height = 900;
        // 1600 x 900p
        Resolution r012 = new Resolution();
        r012.width = 1600;
        r012.height = 900;
        // 1600 x 1024p
        Resolution r013 = new Resolution();
        r013.width = 1600;
        r013.height = 1024;
        // 1680 x 1050p
        Resolution r014 = new Resolution();
        r014.width = 1680;
        r014.height = 1050;
        // 1920 x 1080p
        Resolution r015 = new Resolution();
        r015.width = 1920;
        r015.height = 1080;
        Resolution r015b = new Resolution();
        r015b.width = 1920;
        r015b.height = 1200;
        // 2560 x 1080p
        Resolution r016 = new Resolution();
        r016.width = 2560;
        r016.height = 1080;
        // 2560 x 1440p
        Resolution r017 = new Resolution();
        r017.width = 2560;
        r017.height = 1440;

        // The order of these Add calls sets each index: r004b is index 4, r005 is 5, r015b is 16
        // and r017 is 18.
        resolutionList.Add(r001);
        resolutionList.Add(r002);
        resolutionList.Add(r003);
        resolutionList.Add(r004);
        resolutionList.Add(r004b);
        resolutionList.Add(r005);
        resolutionList.Add(r006);
        resolutionList.Add(r007);
        resolutionList.Add(r008);
        resolutionList.Add(r009);
        resolutionList.Add(r010);
        resolutionList.Add(r011);
        resolutionList.Add(r012);
        resolutionList.Add(r013);
        resolutionList.Add(r014);
        resolutionList.Add(r015);
        resolutionList.Add(r015b);
        resolutionList.Add(r016);
        resolutionList.Add(r017);

        #endregion
    }
}
