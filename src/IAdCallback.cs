/*
 * Contract for ad result callbacks, each given an ad position and a message.
 */
using UnityEngine;
using LitJson;

public interface IAdCallback
{
    void OnAdSuccess(string position, string msg);

    void OnAdFailed(string position, string msg);

    void OnReward(string position, string msg);
}
