/*
 * Turns decoded phone messages into bike actions. A builder reads one key of the message
 * dictionary into a command. The command's Execute later finds the scene's GameControllerBindings
 * and passes the value on, either as forward force to the bike script or as the player's rotation.
 */
using System;
using System.Collections;
using System.Globalization;

using UnityEngine;

/// <summary>
/// Hands a pedalling force from the phone to the bike: {"force" : "10"}.
/// </summary>
public class ForceCommand : Command {
	private float force;

	public ForceCommand(float force) {
		this.force = force;
	}

	public override void Execute() {
		GameControllerBindings controller = (GameControllerBindings)UnityEngine.Object.FindObjectOfType(typeof(GameControllerBindings));
		controller.bikeObjectScript.ForwardForceFromBike(force);
	}
}

public class ForceCommandBuilder : CommandBuilder {
	public override Command BuildCommand(IDictionary commandData) {
		// The invariant culture makes a decimal dot parse the same way whatever the device's
		// locale.
		return new ForceCommand(Convert.ToSingle(commandData["force"], CultureInfo.InvariantCulture));
	}
}

/// <summary>
/// Sets the player's rotation from euler angles: {"euler" : "(0,0,0)"}.
/// </summary>
public class RotateCommand : Command {
	private Vector3 euler;

	public RotateCommand(Vector3 euler) {
		this.euler = euler;
	}

	public override void Execute() {
		GameControllerBindings controller = (GameControllerBindings)UnityEngine.Object.FindObjectOfType(typeof(GameControllerBindings));
		controller.SetPlayerRotation(euler);
	}
}

public class RotateCommandBuilder : CommandBuilder {
	public override Command BuildCommand(IDictionary commandData) {
		return new RotateCommand(GameEngineBindings.ParseVector3FromJavaString(Convert.ToString(commandData["euler"])));
	}
}
