/*
 * Builds and sends usage reports. UploadStartupEvent sends a query string of app, locale and
 * device details, and UploadResumeEvent sends a similar one with the elapsed time added to a
 * second endpoint. The two share sLastTime: the startup call sets it and each sent resume report
 * moves it forward, so resume reports are throttled by the time since the last one. Each getter
 * reads one value from Unity's Application, SystemInfo or Screen or from .NET globalization. The
 * two parameter builders join these values as escaped key=value pairs named after ParamName
 * members.
 */
namespace RENLAVO {
using UnityEngine;
using System;
using System.Globalization;
using System.Text;

internal class _DDUploadInfo
{

    //增加upload相关info

    static float sLastTime = 0;

    /// <summary>
    /// Member names are the query keys, because appending an enum to a StringBuilder writes its
    /// name; renaming a member changes the key sent.
    /// </summary>
    public enum ParamName
    {
        adv,
        appid,
        appname,
        appversion,
        localtime,
        timezone,
        language,
        platform,
        unityversion,
        screen,
        appnum,
        deviceid,
        keepsecond,
        cputype,
        gputype,
        cpumemorysize,
        gpumemorysize,
        deviceinfo,
        osname,
        shaderlevel,
        twocountry,
        twolanguage,
    }


    /// <summary>
    /// Base addresses that the startup and resume query strings are appended to after a '?'.
    /// </summary>
    static string ad_ini_url = "http://stats.example/ddad/adv2/adv2_android_ini.php";
    public static string php_resume_url = "http://stats.example/ddad/php/resume.php";
    public static string GetAdVerion()
    {
        // The report format number, sent as the adv value "2".
        return 2.ToString();
    }
    //----start up
    public static void UploadStartupEvent()
    {
        // The request is started with a callback that only logs its error and URL; the result is
        // not otherwise used.
        string url = ad_ini_url + '?' + GetUploadUrlParams();
        DDWWW.StartWWW(url, (WWW www, object obj) =>
        {
            DDLog.Log("UploadStartup() done, " + www.error + ", " + www.url);
        }, null);
        // Marks the start of the interval that UploadResumeEvent measures.
        sLastTime = Time.realtimeSinceStartup;
    }
    //----resume
    public static void UploadResumeEvent()
    {
        float time_keep = Time.realtimeSinceStartup - sLastTime;
        // Nothing is sent when the time since the last mark is within 300 seconds either way. With
        // the mark at 100 and the clock at 350, time_keep is 250 and nothing is sent; at 450 it is
        // 350 and a report goes out.
        if (time_keep < 300 && time_keep > -300)
        {
            return;
        }
        string url = php_resume_url + '?' + GetResumeUrlParams(time_keep);
        DDWWW.StartWWW(url, (WWW www, object obj) =>
        {
            DDLog.Log("UploadResume() done, " + www.error + ", " + www.url);
        }, null);
        // Adding the elapsed time sets the mark to the current time, so the next report needs
        // another 300 seconds; in the example the mark moves from 100 to 450.
        sLastTime += time_keep;
    }

    /// <summary>
    /// 获取应用程序的唯一标识符
    /// </summary>
    /// <returns></returns>
    public static string GetAppID()
    {
        return Application.identifier;
    }

    /// <summary>
    /// 应用程序名称
    /// </summary>
    /// <returns></returns>
    public static string GetAppName()
    {
        return Application.productName;
    }

    /// <summary>
    /// 获取本地时间zone minute
    /// </summary>
    /// <returns></returns>
    public static int GetLocalTimeZoneMinute()
    {
        var localDateTime = DateTime.Now;
        var universalDateTime = DateTime.UtcNow;
        // Now is read before UtcNow, so the difference can fall a fraction short of a whole
        // minute, and adding 0.5 before flooring rounds to the nearest minute. At UTC+8 a
        // difference of 479.9999 minutes becomes 480.4999 and floors to 480.
        var localTimeZoneMinute = (localDateTime - universalDateTime).TotalMinutes + 0.5f;
        return ((int)Math.Floor(localTimeZoneMinute));
    }

    /// <summary>
    /// 获取本地时间
    /// </summary>
    /// <returns></returns>
    public static string GetLocalTime()
    {
        // DDDateTool decides the layout of this text.
        return DDDateTool.ToStringDateTime(DDDateTool.Now);
    }

    /// <summary>
    /// 获取当前的语言环境
    /// </summary>
    /// <returns></returns>
    public static string GetLanguage()
    {
        // This is the SystemLanguage enum name, such as "English", not a language code; the
        // twolanguage parameter carries the ISO code.
        return Application.systemLanguage.ToString();
    }

    /// <summary>
    /// 获取平台
    /// </summary>
    /// <returns></returns>
    public static string GetPlatform()
    {
        // Fixed value: this reporter always sends android regardless of the running platform.
        return "android";
    }

    /// <summary>
    /// unity的版本
    /// </summary>
    /// <returns></returns>
    public static string GetUnityVersion()
    {
        return Application.unityVersion;
    }

    /// <summary>
    /// app的版本
    /// </summary>
    /// <returns></returns>
    public static string GetAppVersion()
    {
        return Application.version;
    }

    /// <summary>
    /// 屏幕分辨率
    /// </summary>
    /// <returns></returns>
    public static string GetScreenCurrentResolution()
    {
        // Unity's text form of Screen.currentResolution, the display's current mode, which need
        // not match the game window size.
        return Screen.currentResolution.ToString();
    }

    /// <summary>
    /// 设备标识符
    /// </summary>
    /// <returns></returns>
    public static string GetDeviceID()
    {
        // The value Unity provides as the device's unique identifier, sent in both reports.
        return SystemInfo.deviceUniqueIdentifier;
    }

    /// <summary>
    /// CPU类型
    /// </summary>
    /// <returns></returns>
    public static string GetCpuType()
    {
        // The format is processor type, " * ", then processor count, for example "<type> * 8".
        return SystemInfo.processorType + " * " + SystemInfo.processorCount;
    }

    /// <summary>
    /// Processor frequency in MHz as text; neither query builder includes it.
    /// </summary>
    public static string GetCpuSpeedInfo()
    {
        return SystemInfo.processorFrequency.ToString();
    }
    /// <summary>
    /// GPU信息
    /// </summary>
    /// <returns></returns>
    public static string GetGpuType()
    {
        // Vendor and graphics API are separated by " *  * " rather than the single " * " used
        // before the vendor.
        return SystemInfo.graphicsDeviceName + " * " + SystemInfo.graphicsDeviceVendor + " *  * " + SystemInfo.graphicsDeviceType;
    }

    /// <summary>
    /// GPU内存
    /// </summary>
    /// <returns></returns>
    public static string GetGpuMemorySize()
    {
        // Graphics memory in megabytes, as Unity reports it.
        return SystemInfo.graphicsMemorySize.ToString();
    }
    /// <summary>
    /// CPU内存
    /// </summary>
    /// <returns></returns>
    public static string GetCpuMemorySize()
    {
        // System RAM in megabytes, as Unity reports it.
        return SystemInfo.systemMemorySize.ToString();
    }

    /// <summary>
    /// 设备信息
    /// </summary>
    /// <returns></returns>
    public static string GetDeviceInfo()
    {
        // Model, device type enum name and user-visible device name, joined with " * ".
        return SystemInfo.deviceModel + " * " + SystemInfo.deviceType + " * " + SystemInfo.deviceName;
    }
    /// <summary>
    /// 系统名称
    /// </summary>
    /// <returns></returns>
    public static string GetOSName()
    {
        return SystemInfo.operatingSystem;
    }
    /// <summary>
    /// shader 等级
    /// </summary>
    /// <returns></returns>
    public static string GetShaderLevel()
    {
        // Unity's graphics shader level number as text.
        return SystemInfo.graphicsShaderLevel.ToString();
    }
    /// <summary>
    /// 国家区域
    /// </summary>
    /// <returns></returns>
    public static string GetTwoLetterCountry()
    {
        try
        {
            // An exception or an empty result becomes "n/a", so the query always has a value for
            // this key.
            var result = RegionInfo.CurrentRegion.TwoLetterISORegionName;
            if (string.IsNullOrEmpty(result))
            {
                return "n/a";
            }
            else
            {
                return result;
            }
        }
        catch (Exception)
        {
            return "n/a";
        }
    }
    /// <summary>
    /// 语言
    /// </summary>
    /// <returns></returns>
    public static string GetTwoLetterLanguage()
    {
        try
        {
            // Same fallback as GetTwoLetterCountry, applied to the current culture's two-letter
            // language code.
            var result = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
            if (string.IsNullOrEmpty(result))
            {
                return "n/a";
            }
            else
            {
                return result;
            }
        }
        catch (Exception)
        {
            return "n/a";
        }
    }

    public static string GetUploadUrlParams()
    {
        StringBuilder sb = new StringBuilder();
        // Each value is URL-escaped and followed by '&', and the final Remove drops the last '&'.
        // The receiver chain runs before Remove's argument is evaluated, so sb.Length already
        // counts every append. The result reads adv=2&appid=...&twolanguage=..., with no
        // keepsecond.
        return sb.Append(ParamName.adv).Append('=').Append(WWW.EscapeURL(GetAdVerion())).Append('&')
        .Append(ParamName.appid).Append('=').Append(WWW.EscapeURL(GetAppID())).Append('&')
        .Append(ParamName.appname).Append('=').Append(WWW.EscapeURL(GetAppName())).Append('&')
        .Append(ParamName.appversion).Append('=').Append(WWW.EscapeURL(GetAppVersion())).Append('&')
        .Append(ParamName.localtime).Append('=').Append(WWW.EscapeURL(GetLocalTime())).Append('&')
        .Append(ParamName.timezone).Append('=').Append(WWW.EscapeURL(GetLocalTimeZoneMinute().ToString())).Append('&')
        .Append(ParamName.language).Append('=').Append(WWW.EscapeURL(GetLanguage())).Append('&')
        .Append(ParamName.platform).Append('=').Append(WWW.EscapeURL(GetPlatform())).Append('&')
        .Append(ParamName.unityversion).Append('=').Append(WWW.EscapeURL(GetUnityVersion())).Append('&')
        .Append(ParamName.screen).Append('=').Append(WWW.EscapeURL(GetScreenCurrentResolution())).Append('&')
        .Append(ParamName.appnum).Append('=').Append(WWW.EscapeURL(DDIap.sInstance.pGlobalAppNum.ToString())).Append('&')
        .Append(ParamName.deviceid).Append('=').Append(WWW.EscapeURL(GetDeviceID())).Append('&')
        .Append(ParamName.cputype).Append('=').Append(WWW.EscapeURL(GetCpuType())).Append('&')
        .Append(ParamName.gputype).Append('=').Append(WWW.EscapeURL(GetGpuType())).Append('&')
        .Append(ParamName.cpumemorysize).Append('=').Append(WWW.EscapeURL(GetCpuMemorySize())).Append('&')
        .Append(ParamName.gpumemorysize).Append('=').Append(WWW.EscapeURL(GetGpuMemorySize())).Append('&')
        .Append(ParamName.deviceinfo).Append('=').Append(WWW.EscapeURL(GetDeviceInfo())).Append('&')
        .Append(ParamName.osname).Append('=').Append(WWW.EscapeURL(GetOSName())).Append('&')
        .Append(ParamName.shaderlevel).Append('=').Append(WWW.EscapeURL(GetShaderLevel())).Append('&')
        .Append(ParamName.twocountry).Append('=').Append(WWW.EscapeURL(GetTwoLetterCountry())).Append('&')
        .Append(ParamName.twolanguage).Append('=').Append(WWW.EscapeURL(GetTwoLetterLanguage())).Append('&').Remove(sb.Length - 1, 1).ToString();


    }
    /// <summary>
    /// Same pairs as GetUploadUrlParams plus keepsecond, placed after deviceid. It carries the
    /// elapsed seconds from UploadResumeEvent in float ToString form, which follows the current
    /// culture's number format.
    /// </summary>
    public static string GetResumeUrlParams(float aKeeepSeconds)
    {
        StringBuilder sb = new StringBuilder();
        return sb.Append(ParamName.adv).Append('=').Append(WWW.EscapeURL(GetAdVerion())).Append('&')
        .Append(ParamName.appid).Append('=').Append(WWW.EscapeURL(GetAppID())).Append('&')
        .Append(ParamName.appname).Append('=').Append(WWW.EscapeURL(GetAppName())).Append('&')
        .Append(ParamName.appversion).Append('=').Append(WWW.EscapeURL(GetAppVersion())).Append('&')
        .Append(ParamName.localtime).Append('=').Append(WWW.EscapeURL(GetLocalTime())).Append('&')
        .Append(ParamName.timezone).Append('=').Append(WWW.EscapeURL(GetLocalTimeZoneMinute().ToString())).Append('&')
        .Append(ParamName.language).Append('=').Append(WWW.EscapeURL(GetLanguage())).Append('&')
        .Append(ParamName.platform).Append('=').Append(WWW.EscapeURL(GetPlatform())).Append('&')
        .Append(ParamName.unityversion).Append('=').Append(WWW.EscapeURL(GetUnityVersion())).Append('&')
        .Append(ParamName.screen).Append('=').Append(WWW.EscapeURL(GetScreenCurrentResolution())).Append('&')
        .Append(ParamName.appnum).Append('=').Append(WWW.EscapeURL(DDIap.sInstance.pGlobalAppNum.ToString())).Append('&')
        .Append(ParamName.deviceid).Append('=').Append(WWW.EscapeURL(GetDeviceID())).Append('&')
        .Append(ParamName.keepsecond).Append('=').Append(WWW.EscapeURL(aKeeepSeconds.ToString())).Append('&')
        .Append(ParamName.cputype).Append('=').Append(WWW.EscapeURL(GetCpuType())).Append('&')
        .Append(ParamName.gputype).Append('=').Append(WWW.EscapeURL(GetGpuType())).Append('&')
        .Append(ParamName.cpumemorysize).Append('=').Append(WWW.EscapeURL(GetCpuMemorySize())).Append('&')
        .Append(ParamName.gpumemorysize).Append('=').Append(WWW.EscapeURL(GetGpuMemorySize())).Append('&')
        .Append(ParamName.deviceinfo).Append('=').Append(WWW.EscapeURL(GetDeviceInfo())).Append('&')
        .Append(ParamName.osname).Append('=').Append(WWW.EscapeURL(GetOSName())).Append('&')
        .Append(ParamName.shaderlevel).Append('=').Append(WWW.EscapeURL(GetShaderLevel())).Append('&')
        .Append(ParamName.twocountry).Append('=').Append(WWW.EscapeURL(GetTwoLetterCountry())).Append('&')
        .Append(ParamName.twolanguage).Append('=').Append(WWW.EscapeURL(GetTwoLetterLanguage())).Append('&').Remove(sb.Length - 1, 1).ToString();


    }
}

}
