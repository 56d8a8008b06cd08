/*
 * Abstract base that lets airplane skills be switched on and off.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public abstract class AirplaneSkill : MonoBehaviour {
	public abstract void Activate();
	public abstract void Deactivate();
}
