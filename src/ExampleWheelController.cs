/*
 * Spins a rigidbody wheel about its local x axis with the arrow keys and feeds its spin rate,
 * scaled and clamped, into a material float for motion blur.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
	public float acceleration;
	public Renderer motionVectorRenderer;

	Rigidbody m_Rigidbody;

	static class Uniforms
	{
		/// <summary>
		/// The property ID is cached, so SetFloat avoids a string lookup each frame.
		/// </summary>
		internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
	}

	void Start()
	{
		m_Rigidbody = GetComponent<Rigidbody>();
		m_Rigidbody.maxAngularVelocity = 100.0f;
	}

	void Update()
	{
		// For vehicle motion blur samples."
		if (Input.GetKey(KeyCode.UpArrow))
			m_Rigidbody.AddRelativeTorque(new Vector3(-1.0f * acceleration, 0.0f, 0.0f), ForceMode.Acceleration);
		else if (Input.GetKey(KeyCode.DownArrow))
			m_Rigidbody.AddRelativeTorque(new Vector3(1.0f * acceleration, 0.0f, 0.0f), ForceMode.Acceleration);

		// For example, an angular x of -30 gives 0.3, which is clamped to 0.25.
		var relativeAngularX = -m_Rigidbody.angularVelocity.x / 100;
		if (motionVectorRenderer)
			motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(relativeAngularX, -0.25f, 0.25f));
	}
} // ExampleWheelController
