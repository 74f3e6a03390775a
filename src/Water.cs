/*
 * Simulates the surface as a row of springs. Splash pushes the nearest spring down. Each frame,
 * every spring is pulled back toward height 0 with damping, neighbours pass on part of their
 * height differences, and the heights are drawn on the LineRenderer. Each step is per frame and is
 * not scaled by frame time.
 */
using UnityEngine;

/// <summary>
/// The water surface: a row of springs between _Left and _Left + _Width that a splash sets moving.
/// </summary>
public class Water : MonoBehaviour {
	public float _Left = -5.0f;
	public float _Width = 10.0f;
	public int _Count = 20;
	public float _Spring = 0.02f;
	public float _Damping = 0.04f;
	public float _Spread = 0.05f;

	float[] _Heights;
	float[] _Speeds;

	void Awake() {
		_Heights = new float[_Count];
		_Speeds = new float[_Count];
	}

	public void Splash(float x, float mass) {
		// Example with the defaults: x = 0 maps to 9.5, which rounds to spring 10. Points past
		// either end are clamped to an end spring.
		int index = Mathf.Clamp(Mathf.RoundToInt((x - _Left) / _Width * (_Count - 1)), 0, _Count - 1);
		_Speeds[index] -= mass;
	}

	void Update() {
		for(int i = 0; i < _Count; i++) {
			_Speeds[i] += -_Spring * _Heights[i] - _Damping * _Speeds[i];
			_Heights[i] += _Speeds[i];
		}
		for(int i = 0; i < _Count; i++) {
			if(i > 0)
				_Speeds[i - 1] += _Spread * (_Heights[i] - _Heights[i - 1]);
			if(i < _Count - 1)
				_Speeds[i + 1] += _Spread * (_Heights[i] - _Heights[i + 1]);
		}
		LineRenderer line = GetComponent<LineRenderer>();
		if(line != null) {
			for(int i = 0; i < _Count; i++)
				line.SetPosition(i, new Vector3(_Left + _Width * i / (_Count - 1), _Heights[i], 0));
		}
	}
}
