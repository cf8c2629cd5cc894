/*
 * Holds shared static audio settings: target volumes for music and ambient sound in the awake,
 * playing, death and pause states, and fade durations for moving between them. They are plain
 * mutable fields, so a write anywhere changes the value for every reader.
 */
using UnityEngine;

namespace Cores.Datas
{
	public static class Sound
	{
        public static float EatVolume = 0.3f;
        public static float DeathVolume = 0.75f;
        public static float AwakeVolumeAmbiant = 1f;
        public static float GameVolumeMusic = 1f;
        /// <summary>
        /// GameVolumeAmbiant and DeathVolumeMusic have no initializer, so they start at 0.
        /// </summary>
        public static float GameVolumeAmbiant;
        public static float DeathVolumeMusic;
        public static float DeathVolumeAmbiant = 1f;
        public static float PauseVolumeMusic = 0.1f;
        public static float PauseVolumeAmbiant = 0.5f;

        /// <summary>
        /// Fade durations, paired with the state change each one names.
        /// </summary>
        public static float GameAwakeFadeAmbiant = 3f;
        public static float GameStartFadeMusic = 0.1f;
        public static float GameStartFadeAmbiant = 1f;
        public static float GameDeathFadeMusic = 1f;
        public static float GameDeathFadeAmbiant = 3f;
        public static float GamePauseFadeMusic = 1f;
        public static float GamePauseFadeAmbiant = 1f;
        public static float GameResumeFadeMusic = 3f;
        public static float GameResumeFadeAmbiant = 3f;
        public static float GameStopFadeAmbiant = 0.5f;

    }
}
