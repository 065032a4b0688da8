using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Sdk
{
    /// <summary>
    /// Shared helpers: strings and numbers, arrays, time, files, GameObjects and UI.
    /// Times called "unity time" are milliseconds since 0001-01-01 in local time
    /// (DateTime.Ticks / 10000), the scale of BY_GlobalData.GetServerTime; "java time" is Unix
    /// milliseconds.
    /// </summary>
    public static class Tools
    {
        private const string TAG = "Tools ";

        #region 字符串和数字
        public static int str2int(string str)
        {
            int value;
            if (string.IsNullOrEmpty(str) || !int.TryParse(str.Trim(), out value))
            {
                return 0;
            }
            return value;
        }

        public static long str2Long(string str)
        {
            long value;
            if (string.IsNullOrEmpty(str) || !long.TryParse(str.Trim(), out value))
            {
                return 0;
            }
            return value;
        }

        public static byte str2byte(string str)
        {
            byte value;
            if (string.IsNullOrEmpty(str) || !byte.TryParse(str.Trim(), out value))
            {
                return 0;
            }
            return value;
        }

        /// <summary>
        /// True for a non-empty run of digits with an optional leading minus sign.
        /// </summary>
        public static bool IsNum(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }
            int start = str[0] == '-' ? 1 : 0;
            if (start >= str.Length)
            {
                return false;
            }
            for (int i = start; i < str.Length; i++)
            {
                if (str[i] < '0' || str[i] > '9')
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True when every character is a digit 0-9 (and there is at least one).
        /// </summary>
        public static bool checkAllNumber(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] < '0' || str[i] > '9')
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Pads num on the left with prefix up to iLen characters, e.g. (7, "0", 4) gives "0007".
        /// </summary>
        public static string addPrefix(int num, string prefix, int iLen)
        {
            string str = num.ToString();
            while (str.Length < iLen && !string.IsNullOrEmpty(prefix))
            {
                str = prefix + str;
            }
            return str;
        }

        public static string IntTo0xStr(int value)
        {
            return "0x" + value.ToString("X2");
        }

        /// <summary>
        /// string.Format that leaves the text as it is when the arguments do not fit it.
        /// </summary>
        public static string FormatStr(string str, params object[] args)
        {
            if (string.IsNullOrEmpty(str) || args == null || args.Length == 0)
            {
                return str;
            }
            try
            {
                return string.Format(str, args);
            }
            catch (FormatException)
            {
                return str;
            }
        }

        /// <summary>
        /// Large numbers in 万/亿 with up to two decimals, e.g. 123456 gives "12.35万".
        /// </summary>
        public static string TranslateValueToStr02(long value)
        {
            return TranslateValue(value, "0.##");
        }

        /// <summary>
        /// Large numbers in 万/亿 with up to one decimal, e.g. 123456 gives "12.3万".
        /// </summary>
        public static string TranslateValueToStr03(long value)
        {
            return TranslateValue(value, "0.#");
        }

        private static string TranslateValue(long value, string format)
        {
            long abs = Math.Abs(value);
            if (abs >= 100000000L)
            {
                return (Math.Floor(value / 1000000.0) / 100.0).ToString(format, CultureInfo.InvariantCulture) + "亿";
            }
            if (abs >= 10000L)
            {
                return (Math.Floor(value / 100.0) / 100.0).ToString(format, CultureInfo.InvariantCulture) + "万";
            }
            return value.ToString();
        }
        #endregion

        #region 字符串拆分
        /// <summary>
        /// All parts, empty ones included, so columns keep their index; null for a null string.
        /// </summary>
        public static List<string> SplitToStrArr(string str, char separator)
        {
            return SplitToStrArr(str, new char[] { separator });
        }

        public static List<string> SplitToStrArr(string str, char[] separators)
        {
            if (str == null)
            {
                return null;
            }
            return new List<string>(str.Split(separators));
        }

        /// <summary>
        /// Null for an empty string; with isRemoveEmpty the empty parts are dropped.
        /// </summary>
        public static string[] splitStr(string str, string separator, bool isRemoveEmpty = false)
        {
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }
            return str.Split(new string[] { separator }, isRemoveEmpty ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None);
        }

        /// <summary>
        /// Comma separated list.
        /// </summary>
        public static string[] str2StrArr(string str, bool isRemoveEmpty)
        {
            return splitStr(str, ",", isRemoveEmpty);
        }

        /// <summary>
        /// Numbers from a separated list, e.g. "1,2,3"; null for an empty string. Empty parts (as
        /// in ",123") are skipped unless isRemoveEmpty is false, when they read as 0.
        /// </summary>
        public static int[] splitStrToIntArr(string str, string separator = ",", bool isRemoveEmpty = true)
        {
            string[] arr = splitStr(str, separator, isRemoveEmpty);
            if (arr == null)
            {
                return null;
            }
            int[] result = new int[arr.Length];
            for (int i = 0; i < arr.Length; i++)
            {
                result[i] = str2int(arr[i]);
            }
            return result;
        }

        public static float[] splitStrToFloatArr(string str, string separator, bool isRemoveEmpty)
        {
            string[] arr = splitStr(str, separator, isRemoveEmpty);
            if (arr == null)
            {
                return null;
            }
            float[] result = new float[arr.Length];
            for (int i = 0; i < arr.Length; i++)
            {
                float.TryParse(arr[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result[i]);
            }
            return result;
        }

        /// <summary>
        /// Two levels, e.g. ("1,10|2,20", "|", ",") gives [[1,10],[2,20]].
        /// </summary>
        public static int[][] splitStrToIntArr2(string str, string separator1, string separator2, bool isRemoveEmpty = true)
        {
            string[] arr = splitStr(str, separator1, isRemoveEmpty);
            if (arr == null)
            {
                return null;
            }
            int[][] result = new int[arr.Length][];
            for (int i = 0; i < arr.Length; i++)
            {
                result[i] = splitStrToIntArr(arr[i], separator2, isRemoveEmpty);
                if (result[i] == null)
                {
                    result[i] = new int[0];
                }
            }
            return result;
        }

        public static string[][] splitStrToStrArr2(string str, string separator1, string separator2, bool isRemoveEmpty)
        {
            string[] arr = splitStr(str, separator1, isRemoveEmpty);
            if (arr == null)
            {
                return null;
            }
            string[][] result = new string[arr.Length][];
            for (int i = 0; i < arr.Length; i++)
            {
                result[i] = splitStr(arr[i], separator2, isRemoveEmpty);
                if (result[i] == null)
                {
                    result[i] = new string[0];
                }
            }
            return result;
        }
        #endregion

        #region key=value 文本
        /// <summary>
        /// Value of the first line "key=value" (or "key:value") in a text of such lines; empty when
        /// the key is missing.
        /// </summary>
        public static string getStrProperty(string text, string key)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }
            string[] lines = text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].Trim();
                if (!line.StartsWith(key, StringComparison.Ordinal))
                {
                    continue;
                }
                string rest = line.Substring(key.Length).TrimStart();
                if (rest.Length > 0 && (rest[0] == '=' || rest[0] == ':'))
                {
                    return rest.Substring(1).Trim();
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// "true" (any case) or a non-zero number reads as true.
        /// </summary>
        public static bool getBooleanProperty(string text, string key)
        {
            string value = getStrProperty(text, key);
            if (value.Equals("true", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return str2int(value) != 0;
        }

        public static byte getByteProperty(string text, string key)
        {
            return str2byte(getStrProperty(text, key));
        }
        #endregion

        #region 数组
        public static int[] addToIntArr(int[] arr, int value)
        {
            return AddToArr(arr, value);
        }

        public static byte[] addToByteArr(byte[] arr, byte value)
        {
            return AddToArr(arr, value);
        }

        public static int[][] addToIntArr2(int[][] arr, int[] value)
        {
            return AddToArr(arr, value);
        }

        public static GameObject[] addToObjArr(GameObject[] arr, GameObject value)
        {
            return AddToArr(arr, value);
        }

        /// <summary>
        /// Removes the element at index; the same array comes back when index is out of range.
        /// </summary>
        public static int[] removeOneFromIntArr(int[] arr, int index)
        {
            return RemoveFromArr(arr, index);
        }

        public static GameObject[] removeOneFromObjArr(GameObject[] arr, int index)
        {
            return RemoveFromArr(arr, index);
        }

        public static bool intArrContain(byte[] arr, int value)
        {
            if (arr == null)
            {
                return false;
            }
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] == value)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A new array one longer with value at the end; a null array counts as empty.
        /// </summary>
        internal static T[] AddToArr<T>(T[] arr, T value)
        {
            int len = arr == null ? 0 : arr.Length;
            T[] result = new T[len + 1];
            if (len > 0)
            {
                Array.Copy(arr, result, len);
            }
            result[len] = value;
            return result;
        }

        internal static T[] RemoveFromArr<T>(T[] arr, int index)
        {
            if (arr == null || index < 0 || index >= arr.Length)
            {
                return arr;
            }
            T[] result = new T[arr.Length - 1];
            Array.Copy(arr, 0, result, 0, index);
            Array.Copy(arr, index + 1, result, index, arr.Length - index - 1);
            return result;
        }
        #endregion

        #region 时间
        /// <summary>
        /// Now in unity time (milliseconds since 0001-01-01, local).
        /// </summary>
        public static long GetTime_Local()
        {
            return DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
        }

        /// <summary>
        /// Unix milliseconds to unity time (local).
        /// </summary>
        public static long JavaTimeToUnityTime(long lJavaTime)
        {
            DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(lJavaTime).ToLocalTime();
            return dt.Ticks / TimeSpan.TicksPerMillisecond;
        }

        public static DateTime getDateTimeByLongTime(long lUnityTime)
        {
            return new DateTime(lUnityTime * TimeSpan.TicksPerMillisecond);
        }

        public static string UnityTimeToFormat(long lUnityTime, string format)
        {
            return getDateTimeByLongTime(lUnityTime).ToString(format);
        }

        /// <summary>
        /// Parses a date such as "2017-05-01 10:00:00".
        /// </summary>
        public static DateTime getDateTimeByStr(string str)
        {
            DateTime dt;
            if (DateTime.TryParse(str, out dt))
            {
                return dt;
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// Unity time of the given time of day on dt's date (midnight by default).
        /// </summary>
        public static long GetTime_TodaySomeTime(DateTime dt, int iHour = 0, int iMinute = 0, int iSecond = 0)
        {
            DateTime day = new DateTime(dt.Year, dt.Month, dt.Day, iHour, iMinute, iSecond);
            return day.Ticks / TimeSpan.TicksPerMillisecond;
        }

        /// <summary>
        /// Unity time of 00:00 on the given day (1 Monday ... 7 Sunday) of the week after dt's.
        /// </summary>
        public static long GetTime_DayOfNextWeekZeroPoint(DateTime dt, int iDayOfWeek)
        {
            int iToday = dt.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)dt.DayOfWeek;
            DateTime nextMonday = dt.Date.AddDays(8 - iToday);
            return nextMonday.AddDays(iDayOfWeek - 1).Ticks / TimeSpan.TicksPerMillisecond;
        }

        /// <summary>
        /// Seconds in a time of day "HH:mm:ss" ("24:00:00" gives 86400).
        /// </summary>
        public static long getTimeFromString(string str)
        {
            string[] arr = str.Split(':');
            long seconds = 0;
            for (int i = 0; i < arr.Length && i < 3; i++)
            {
                seconds = seconds * 60 + str2int(arr[i]);
            }
            for (int i = arr.Length; i < 3; i++)
            {
                seconds *= 60;
            }
            return seconds;
        }

        public static string NowFormatStr()
        {
            return DateTime.Now.ToString("HH:mm:ss.fff");
        }

        public static string getCurrentDateTimeStr()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// Today's date: type 0 "yyyyMMdd", otherwise "yyyy-MM-dd".
        /// </summary>
        public static string getCurrentDateStr(int iType)
        {
            return DateTime.Now.ToString(iType == 0 ? "yyyyMMdd" : "yyyy-MM-dd");
        }

        /// <summary>
        /// How long ago, from a span in milliseconds: "N天前", "N小时前", "N分钟前" or "刚刚".
        /// </summary>
        public static string getTimeStr2(long lMillisecond)
        {
            long minutes = lMillisecond / 60000;
            if (minutes >= 24 * 60)
            {
                return (minutes / (24 * 60)) + "天前";
            }
            if (minutes >= 60)
            {
                return (minutes / 60) + "小时前";
            }
            if (minutes >= 1)
            {
                return minutes + "分钟前";
            }
            return "刚刚";
        }

        /// <summary>
        /// Same wording as getTimeStr2.
        /// </summary>
        public static string GetTimeStr(long lMillisecond)
        {
            return getTimeStr2(lMillisecond);
        }

        /// <summary>
        /// A remaining span in milliseconds: type 0 "D天H时", type 1 "H时M分", type 2 "D天H时M分".
        /// </summary>
        public static string getTimeStr3(long lMillisecond, int iType = 0)
        {
            if (lMillisecond < 0)
            {
                lMillisecond = 0;
            }
            long totalMinutes = lMillisecond / 60000;
            long days = totalMinutes / (24 * 60);
            long hours = totalMinutes / 60 % 24;
            long minutes = totalMinutes % 60;
            if (iType == 1)
            {
                return (days * 24 + hours) + "时" + minutes + "分";
            }
            if (iType == 2)
            {
                return days + "天" + hours + "时" + minutes + "分";
            }
            return days + "天" + hours + "时";
        }

        /// <summary>
        /// A span in milliseconds as "HH:mm:ss".
        /// </summary>
        public static string getTimeStr4(long lMillisecond)
        {
            if (lMillisecond < 0)
            {
                lMillisecond = 0;
            }
            long seconds = lMillisecond / 1000;
            return (seconds / 3600).ToString("00") + ":" + (seconds / 60 % 60).ToString("00") + ":" + (seconds % 60).ToString("00");
        }

        /// <summary>
        /// A span in milliseconds as "mm:ss".
        /// </summary>
        public static string getTimeStr6(long lMillisecond)
        {
            if (lMillisecond < 0)
            {
                lMillisecond = 0;
            }
            long seconds = lMillisecond / 1000;
            return (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
        }
        #endregion

        #region 文件
        /// <summary>
        /// Folder above the resource folder: the game root (the project folder in the editor) on
        /// Windows and Mac, the persistent data folder on devices.
        /// </summary>
        public static string GetResPath_Parent()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.WindowsPlayer:
                case RuntimePlatform.OSXEditor:
                case RuntimePlatform.OSXPlayer:
                    return Directory.GetParent(Application.dataPath).FullName.Replace('\\', '/');
                default:
                    return Application.persistentDataPath;
            }
        }

        public static string getSDRootPath()
        {
            return Application.persistentDataPath + "/";
        }

        /// <summary>
        /// Path without its last part; a trailing separator is ignored.
        /// </summary>
        public static string GetParentPath(string path)
        {
            string str = path.Replace('\\', '/').TrimEnd('/');
            int index = str.LastIndexOf('/');
            return index < 0 ? string.Empty : str.Substring(0, index);
        }

        public static void EnsureFolders(string path)
        {
            if (!string.IsNullOrEmpty(path) && !Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        public static void writeFileFromString(string content, string filePath)
        {
            string dir = Path.GetDirectoryName(filePath);
            EnsureFolders(dir);
            File.WriteAllText(filePath, content);
        }

        /// <summary>
        /// Appends a line to dir + fileName when GameSet.isWriteToolsLog is on, prefixed with the
        /// current time when isAddTime.
        /// </summary>
        public static void writeLog(string dir, string fileName, string content, bool isAddTime)
        {
            if (!GameSet.isWriteToolsLog)
            {
                return;
            }
            try
            {
                EnsureFolders(dir);
                string line = (isAddTime ? getCurrentDateTimeStr() + " " : string.Empty) + content + "\r\n";
                File.AppendAllText(Path.Combine(dir, fileName), line);
            }
            catch (Exception e)
            {
                Debug.LogWarning(TAG + "writeLog() " + e.Message);
            }
        }

        /// <summary>
        /// Unloads unused assets; with isGC also runs a garbage collection.
        /// </summary>
        public static void ResUnload(bool isGC)
        {
            Resources.UnloadUnusedAssets();
            if (isGC)
            {
                GC.Collect();
            }
        }

        public static void Exit()
        {
            Application.Quit();
        }
        #endregion

        #region GameObject
        public static Vector3 GetVector3(float x, float y, float z)
        {
            return new Vector3(x, y, z);
        }

        /// <summary>
        /// Instance of the prefab at a Resources path, or null when there is none.
        /// </summary>
        public static GameObject makeInstance(string path)
        {
            GameObject prefab = Resources.Load(path) as GameObject;
            if (prefab == null)
            {
                if (CPrint.isPrint)
                {
                    Debug.LogWarning(TAG + "makeInstance() no prefab " + path);
                }
                return null;
            }
            return UnityEngine.Object.Instantiate(prefab);
        }

        /// <summary>
        /// Instance under parent keeping the prefab's local position, rotation and scale.
        /// </summary>
        public static GameObject makeInstance(string path, Transform parent)
        {
            GameObject go = makeInstance(path);
            if (go != null)
            {
                SetParentKeepLocal(go.transform, parent);
            }
            return go;
        }

        public static GameObject makeInstance(string path, Transform parent, Vector3 localPos)
        {
            GameObject go = makeInstance(path, parent);
            if (go != null)
            {
                go.transform.localPosition = localPos;
            }
            return go;
        }

        /// <summary>
        /// As the 3-argument form; isRemoveCloneName keeps the prefab's name, isActive sets the
        /// new object's active state.
        /// </summary>
        public static GameObject makeInstance(string path, Transform parent, Vector3 localPos, bool isRemoveCloneName, bool isActive)
        {
            GameObject go = makeInstance(path, parent, localPos);
            if (go != null)
            {
                if (isRemoveCloneName)
                {
                    go.name = go.name.Replace("(Clone)", string.Empty);
                }
                go.SetActive(isActive);
            }
            return go;
        }

        public static GameObject makeInstance(string path, Transform parent, Vector3 localPos, Quaternion localRot, Vector3 localScale)
        {
            GameObject go = makeInstance(path, parent, localPos);
            if (go != null)
            {
                go.transform.localRotation = localRot;
                go.transform.localScale = localScale;
            }
            return go;
        }

        /// <summary>
        /// Copy of clone under parent with clone's own local position, rotation and scale; the
        /// active state is the clone's.
        /// </summary>
        public static GameObject Instantiate(GameObject clone, Transform parent)
        {
            GameObject go = UnityEngine.Object.Instantiate(clone);
            go.transform.parent = parent;
            go.transform.localPosition = clone.transform.localPosition;
            go.transform.localRotation = clone.transform.localRotation;
            go.transform.localScale = clone.transform.localScale;
            return go;
        }

        public static GameObject Instantiate(GameObject clone, Transform parent, Vector3 localPos)
        {
            return Instantiate(clone, parent, localPos, Vector3.one);
        }

        public static GameObject Instantiate(GameObject clone, Transform parent, Vector3 localPos, Vector3 localScale)
        {
            GameObject go = Instantiate(clone, parent);
            go.transform.localPosition = localPos;
            go.transform.localScale = localScale;
            return go;
        }

        private static void SetParentKeepLocal(Transform t, Transform parent)
        {
            Vector3 pos = t.localPosition;
            Quaternion rot = t.localRotation;
            Vector3 scale = t.localScale;
            t.parent = parent;
            t.localPosition = pos;
            t.localRotation = rot;
            t.localScale = scale;
        }

        public static void setLayerRecursively(GameObject go, int layer)
        {
            if (go == null)
            {
                return;
            }
            go.layer = layer;
            for (int i = 0; i < go.transform.childCount; i++)
            {
                setLayerRecursively(go.transform.GetChild(i).gameObject, layer);
            }
        }

        /// <summary>
        /// Destroys every child of parent (at the end of the frame).
        /// </summary>
        public static void DestroyChild(this Transform parent)
        {
            if (parent == null)
            {
                return;
            }
            for (int i = parent.childCount - 1; i >= 0; i--)
            {
                UnityEngine.Object.Destroy(parent.GetChild(i).gameObject);
            }
        }

        public static void clearChildList(GameObject parent)
        {
            if (parent != null)
            {
                DestroyChild(parent.transform);
            }
        }

        /// <summary>
        /// First object named name under root at any depth (shallowest first), inactive ones
        /// included; null when there is none.
        /// </summary>
        public static GameObject findObjInChildAll(GameObject root, string name)
        {
            if (root == null)
            {
                return null;
            }
            Transform t = FindChildAll(root.transform, name);
            return t == null ? null : t.gameObject;
        }

        private static Transform FindChildAll(Transform root, string name)
        {
            Queue<Transform> queue = new Queue<Transform>();
            for (int i = 0; i < root.childCount; i++)
            {
                queue.Enqueue(root.GetChild(i));
            }
            while (queue.Count > 0)
            {
                Transform t = queue.Dequeue();
                if (t.name == name)
                {
                    return t;
                }
                for (int i = 0; i < t.childCount; i++)
                {
                    queue.Enqueue(t.GetChild(i));
                }
            }
            return null;
        }

        /// <summary>
        /// Fills target's public GameObject and Component fields from go's descendants: the field
        /// name is the child's name; a GameObject field gets the child, a Component field the
        /// child's component of the field's type. Fields with no such child keep their value.
        /// </summary>
        public static void SetUIFieldValue(GameObject go, object target)
        {
            if (go == null || target == null)
            {
                return;
            }
            FieldInfo[] fields = target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public);
            for (int i = 0; i < fields.Length; i++)
            {
                FieldInfo field = fields[i];
                // Fields of the engine's own classes are not widgets.
                if (field.DeclaringType.Assembly == typeof(Component).Assembly)
                {
                    continue;
                }
                bool isGameObject = field.FieldType == typeof(GameObject);
                if (!isGameObject && !typeof(Component).IsAssignableFrom(field.FieldType))
                {
                    continue;
                }
                Transform child = FindChildAll(go.transform, field.Name);
                if (child == null)
                {
                    continue;
                }
                if (isGameObject)
                {
                    field.SetValue(target, child.gameObject);
                }
                else
                {
                    Component comp = child.GetComponent(field.FieldType);
                    if (comp != null)
                    {
                        field.SetValue(target, comp);
                    }
                }
            }
        }
        #endregion

        #region UI
        /// <summary>
        /// Printed width of the label's text in its own units.
        /// </summary>
        public static int GetUILabelW(UILabel lab)
        {
            return Mathf.RoundToInt(lab.printedSize.x);
        }

        /// <summary>
        /// Screen position of a widget's transform as the main camera sees it.
        /// </summary>
        public static Vector3 GetWidgetScreenPos(Transform t)
        {
            Camera cam = Camera.main;
            if (cam == null || t == null)
            {
                return Vector3.zero;
            }
            return cam.WorldToScreenPoint(t.position);
        }

        /// <summary>
        /// Gives a close button a touch area of at least 100 x 100.
        /// </summary>
        public static void SetUICloseBtnBoxCollider(UIButton btn)
        {
            if (btn == null)
            {
                return;
            }
            BoxCollider box = btn.GetComponent<BoxCollider>();
            if (box == null)
            {
                return;
            }
            Vector3 size = box.size;
            box.size = new Vector3(Mathf.Max(size.x, 100f), Mathf.Max(size.y, 100f), size.z);
        }
        #endregion
    }
}
