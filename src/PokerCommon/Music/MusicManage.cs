/*
 * Plays background music, sound effects and a looping match sound, each category on its own
 * AudioSource. Each source is created on first use on a GameObject that survives scene loads, and
 * loaded clips are cached by path. The on/off setting is stored in PlayerPrefs, and the same
 * static value is also copied into each source's volume, so switching off sets the volume to 0
 * instead of stopping playback. Configured sounds go through PlayMusicByNum, which picks a path
 * for the current language and passes it to PlayMusic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PokerCommon.Util;

namespace PokerCommon.Music
{
    ///
    /// 音乐管理类
    /// 
    public class MusicManage
    {
        /// 背景音频对象名称
        static string[] audioSourceObjNameArr = new string[] { "GoAudioSource_BgMusic", "GoAudioSource_Eff2dMusic", "GoAudioSource_Match"  };

        /// 音频类型
        public enum AudioSourceType
        {
            /// 背景音乐
            Type_BgMusic = 1,

            /// 音效
            Type_Sound = 2,
            /// 特殊的Match音效 ，既播放一次又播放循环
            Type_Special_Match =3,
        }

        /// 类型信息
        private const string TAG = "MusicManage ";

        /// <summary>
        /// Once loaded it holds the stored on/off flag, which SetMusicOnOff writes only as 1 or 0.
        /// PlayMusic copies it straight into AudioSource.volume, so a source plays either at full
        /// volume or silent.
        /// </summary>
        static int volume_Cur = -1;  //当前音量，小于0时表示没有初始化音量
        /// <summary>
        /// Clip cache keyed by asset path; only Destroy clears it.
        /// </summary>
        static Dictionary<string, AudioClip> audioClipArr = new Dictionary<string, AudioClip>();
        /// <summary>
        /// One source per category, keyed by the names above and created by the first PlayMusic of
        /// that type. SetMusicLoop, ChangeMusicVolum, StopMusic and ResumeMusic do nothing for a
        /// type that has not been played yet.
        /// </summary>
        static Dictionary<string, AudioSource> audioSourceArr = new Dictionary<string, AudioSource>();
        /// <summary>
        /// Added only to the first source object created, so this class adds a single listener.
        /// </summary>
        static AudioListener audioListener;

        /// 播放音乐
        public static void PlayMusic(string musicPath, AudioSourceType type , int loopSet = -1 )
        {

            // GetMusicOnOff runs first on every call, which loads volume_Cur before it is used as
            // the volume below. Background music is not skipped when sound is off; it plays at
            // volume 0, so switching sound back on makes it audible.
            if (!GetMusicOnOff() && type != AudioSourceType.Type_BgMusic)
            {
                return;
            }

            if (string.IsNullOrEmpty(musicPath)) { return; }
            AudioClip au = GetAudioByPath(musicPath); //加载Audio

            if (au == null)
            {
                return;
            }

            //循环设置：0=设置为不循环  1=设置为循环   -1=让系统自行控制循环
            bool isLoop = false;
            // Any loopSet other than 0, 1 or -1 leaves isLoop false, because the per-type defaults
            // below apply only to -1.
            if (loopSet == 0) { isLoop = false; }
            else if (loopSet == 1) { isLoop = true; }

            // An int cast to AudioSourceType outside 1 to 3 throws here.
            string objName = audioSourceObjNameArr[(int)type - 1];


            // With loopSet -1, background and match sounds loop and one-shot effects do not.
            if (type == AudioSourceType.Type_BgMusic)
            {
                if (loopSet == -1) { isLoop = true; }
            }
            else if (type == AudioSourceType.Type_Sound)
            {
                if (loopSet == -1) { isLoop = false; }
            }
            else if (type == AudioSourceType.Type_Special_Match)
            {
                if (loopSet == -1) { isLoop = true; }
            }

            if (string.IsNullOrEmpty(objName)) { return; }

            AudioSource audioSource = null;
            if (!audioSourceArr.ContainsKey(objName))
            {
                //创建对象
                GameObject obj = new GameObject(objName);
                // Keeping the object across scene loads keeps the cached AudioSource valid after a
                // scene change.
                UnityEngine.Object.DontDestroyOnLoad(obj);
                obj.transform.position = Vector3.zero;

                audioSource = obj.AddComponent<AudioSource>();
                audioSourceArr.Add(objName, audioSource);

                if (audioListener == null) { audioListener = obj.AddComponent<AudioListener>(); }
            }
            else
            {
                audioSource = audioSourceArr[objName];
            }

            audioSource.volume = volume_Cur;
            // Background and match sources hold one clip. Assigning the new clip and calling Stop
            // then Play restarts from the beginning and replaces whatever was playing.
            if (type == AudioSourceType.Type_BgMusic 
                || type == AudioSourceType.Type_Special_Match
                )
            {
                audioSource.clip = au;
                audioSource.loop = isLoop;
                audioSource.Stop();
                audioSource.Play();

            }
            else if (type == AudioSourceType.Type_Sound)
            {
                // PlayOneShot does not use the source's clip or loop setting, so effects can
                // overlap on the shared source and isLoop has no effect for this type.
                audioSource.PlayOneShot(au);
            }
        }



        //通过编号播放音乐
        public static void PlayMusicByNum(string num , int loopSet = -1)
        {
            // A missing config is logged only when num is non-empty and printing is on. Otherwise
            // the path is taken from musicArr_MultipleLanguages, indexed by the current language
            // enum value.
            ConfInfo_MusicLib conInfo = MusicLib.GetMusicConfInfo(num);
            if (conInfo == null)
            {
                if (!string.IsNullOrEmpty(num) && CPrint.isPrint)
                {
                    Debug.LogError(TAG + "PlayMusicByNum() 音乐配置未找到，num=" + num);
                }
                return;
            }

            string musicPath = conInfo.musicArr_MultipleLanguages[(int)Happy_BuYu.GlobalVO.BY_CenterServerManage.languageType];
            AudioSourceType type = conInfo.audioSourceType;
            PlayMusic(musicPath, type , loopSet);
        }


        //通过路径加载音乐，并保存到集合里
        private static AudioClip GetAudioByPath(string musicPath)
        {
            // A path whose load returns null is not cached and is tried again on each call. An
            // asset that is not an AudioClip is cached as null and keeps returning null.
            if (!audioClipArr.ContainsKey(musicPath))
            {
                UnityEngine.Object obj = AssetUtil.GetAsset(0, musicPath);
                if (obj != null)
                {
                    audioClipArr[musicPath] = obj as AudioClip;
                }
                else
                {
                    return null;
                }
            }
            return audioClipArr[musicPath];
        }


        //设置背景音乐循环播放
        public static void SetMusicLoop(AudioSourceType type, bool loop)
        {
            string objName = audioSourceObjNameArr[(int)type - 1];
            // Does nothing until PlayMusic has created the source for this type.
            if (!audioSourceArr.ContainsKey(objName)) { return; }

            audioSourceArr[objName].loop = loop;
        }

        //改变音量
        /// <param name="isSkip">，true跳过开关检查</param>
        public static void ChangeMusicVolum(AudioSourceType type, float volume , bool isSkip = false)
        {
            // With sound off, volume changes are ignored unless isSkip is true; SetMusicOnOff uses
            // isSkip to push 0 or 1 onto every source.
            if (!GetMusicOnOff() && !isSkip)
            {
                return;
            }


            string objName = audioSourceObjNameArr[(int)type - 1];
            if (!audioSourceArr.ContainsKey(objName)) { return; }

            audioSourceArr[objName].volume = volume;
        }



        //停止播放音乐
        public static void StopMusic(AudioSourceType type)
        {
            string objName = audioSourceObjNameArr[(int)type - 1];
            if (!audioSourceArr.ContainsKey(objName)) { return; }

            // Mutes instead of stopping, so the clip keeps advancing and ResumeMusic continues
            // from the current position, not from the start.
            audioSourceArr[objName].mute = true;

        }



        //开始或继续播放音乐
        public static void ResumeMusic(AudioSourceType type)
        {
            string objName = audioSourceObjNameArr[(int)type - 1];
            if (!audioSourceArr.ContainsKey(objName)) { return; }

            audioSourceArr[objName].mute = false;

        }


        /// 获得开关信息
        public static bool GetMusicOnOff()
        {
            // Reads the stored flag on first use, defaulting to 1 (on) when nothing is saved.
            if (volume_Cur == -1)
            {
                volume_Cur = PlayerPrefs.GetInt("BY_GameMusicOnOff", 1);
            }

            return volume_Cur == 1;
        }


        /// 设置开关信息
        public static void SetMusicOnOff(bool on)
        {
            if (on)
            {
                volume_Cur = 1;
            }
            else
            {
                volume_Cur = 0;
            }
            // Saved immediately so the choice survives a restart.
            PlayerPrefs.SetInt("BY_GameMusicOnOff", volume_Cur);
            PlayerPrefs.Save();

            // Indices 0 to 2 map back to types 1 to 3; ChangeMusicVolum skips sources that do not
            // exist yet.
            for (int i = 0; i < audioSourceObjNameArr.Length; i++)
            {
                ChangeMusicVolum((AudioSourceType)(i + 1), volume_Cur , true );
            }
        }




        ///释放内存，当切换游戏的时候
        public static void Destroy()
        {
            // Only the clip cache is cleared; the AudioSource objects and the clips they hold stay
            // alive.
            audioClipArr.Clear();
        }
    }

}
