/*
 * Plays layered map music and turns layers on or off as the game changes. Start takes a block of
 * clips from the map's music type and starts every source together, muted except the first. The
 * final boss map instead loops the last clip on the first source alone. Boss maps add layers as
 * tick progress rises, other maps by enemy count, and pausing or game over pauses or stops all
 * sources.
 */
using UnityEngine;
using System.Collections.Generic;

public class MusicPlayer : MonoBehaviour {

	public List<AudioSource> sources = new List<AudioSource>();

	public List<AudioClip> clips = new List<AudioClip>();

	bool _progressive;
	bool _finalBoss;

	void OnEnable () {
		EnemyManager.onSpawned += ToggleMusics;
		EnemyManager.onDespawned += ToggleMusics;
		TimeManager.onPaused += OnPaused;
		GameManager.onGameOver += OnGameOver;
		EnemyManager.onTick += OnTick;
	}
	
	void OnDisable () {
		EnemyManager.onSpawned -= ToggleMusics;
		EnemyManager.onDespawned -= ToggleMusics;
		TimeManager.onPaused -= OnPaused;
		GameManager.onGameOver -= OnGameOver;
		EnemyManager.onTick -= OnTick;
	}

	// Use this for initialization
	void Start () {
		Map map = MapManager.Instance.CurrentMap;

		if (map.MapID == "Z5M10") {
			// FINAL BOSS
			sources[0].clip = clips[clips.Count - 1];
			sources[0].loop = true;
			sources[0].volume = 1;
			sources[0].Play();
			_finalBoss = true;
			return;
		}

		// Each music type owns four consecutive clips, so type value 2 starts at clip 8, and
		// sources[i] takes clip index + i.
		int index = (int)map.Music * 4;

		_progressive = map.Music == MapMusicType.Boss;

		for (int i = 0; i < sources.Count; i++) {
			sources[i].clip = clips[i + index];
			sources[i].volume = 0;
			sources[i].loop = true;
			sources[i].Play();
		}

		sources[0].volume = 1;
	}

	void OnTick (float progress) {
		if (_finalBoss || !_progressive) {
			return;
		}

		for (int i = 0; i < sources.Count; i++) {
			// Source i plays once progress reaches i / count; with 4 sources, progress 0.5 turns
			// on sources 0, 1 and 2.
			sources[i].volume = (i / (float)sources.Count) <= progress ? 1 : 0;
		}
	}

	void ToggleMusics (bool hasBread, int totalEnemies) {
		if (_finalBoss || _progressive) {
			return;
		}

		// One extra layer per four enemies: 0 to 3 enemies play source 0 only, 4 to 7 play sources
		// 0 and 1.
		int step = totalEnemies / 4;
		for (int i = 0; i < sources.Count; i++) {
			sources[i].volume = i > step ? 0 : 1;
		}
	}

	void OnPaused (bool isPaused, bool showMenu) {
		for (int i = 0; i < sources.Count; i++) {
			if (isPaused) {
				sources[i].Pause();
			} else {
				sources[i].UnPause();
			}
		}
	}

	void OnGameOver (bool success, int rating, int breadSold, int breadTaken, int totalEnemies, int monies) {
		for (int i = 0; i < sources.Count; i++) {
			sources[i].Stop();
		}
	}
}
