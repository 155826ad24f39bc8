/*
 * Build-wide switches read by other code, such as AppodealNetwork's banner handling. As static
 * readonly fields they are fixed for a given build.
 */
using UnityEngine;

public class BuildConfig {
    public static readonly bool BANNER_DISABLED = true;
    public static readonly bool HIDE_ADS = false;
    public static readonly bool ADS_DEBUG = false;
    public static readonly bool DISABLE_ANALYTICS = false;
    public static readonly bool LOG_ENABLED = false;
    public static readonly bool INAPP_OFF = false;
}
