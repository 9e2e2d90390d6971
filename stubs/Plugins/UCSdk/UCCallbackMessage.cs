// Stand-in for the UC game SDK's UCCallbackMessage: the script that receives the platform's answers
// (sign-in, payment, exit) as messages from the phone side. No platform answers here, so none arrive.
using UnityEngine;

public class UCCallbackMessage : MonoBehaviour
{
}
