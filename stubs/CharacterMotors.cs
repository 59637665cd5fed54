// Stand-ins for the engine's standard-asset character motors: plain behaviours that hold what the scripts set.
using UnityEngine;

public class CharacterMotor : MonoBehaviour { public bool inputJump; }

public class CharacterMotorC : MonoBehaviour { }
