/*
 * Runs the startup chain in a fixed order: config tables load first, then player data, then game
 * data, and after a half-second wait the main menu is shown. Each step starts from the previous
 * step's callback. Config must come first because new player data reads the fighter table.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

public class BootGameManager : MonoBehaviour
{
    void Start()
    {
        // Caps rendering at 30 frames per second.
        Application.targetFrameRate = 30;
        //Setting DOTween
        DOTween.Init(false,true,LogBehaviour.ErrorsOnly);

        // Load data for game
        ConfigDataManager.I.Init(EndInitConfig);
    }

    #region CONFIG

    void EndInitConfig()
    {
        DataManager.I.Init(OnInitDataDone);
    }
    #endregion

    #region PLAYER DATA
    void OnInitDataDone()
    {
        GameManager.I.Init(OnGameDataDone);
    }
    void OnGameDataDone()
    {
        StartCoroutine(InitGame());
    }
    #endregion
    IEnumerator InitGame()
    {
        yield return new WaitForSeconds(0.5f);
        GlobalGUI.I.loadMainMenu.ShowBackground(SceneIndex.MainScene);
    }
}
