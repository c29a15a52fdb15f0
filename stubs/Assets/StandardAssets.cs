// Stand-in for the character controller scripts of Unity's Standard Assets (CharacterMotor and
// MouseLook): the player is moved by the console host, so only the switches the scripts turn stay.
using UnityEngine;

public class CharacterMotor : MonoBehaviour {
	public CharacterMotorJumping jumping = new CharacterMotorJumping();
}

public class CharacterMotorJumping {
	public bool enabled = true;

	public override string ToString() { return "enabled " + enabled; }
}

public class MouseLook : MonoBehaviour {
}
