/*
 * Declares an empty Unity component with no fields or behavior.
 */
using UnityEngine;
using UnityEngine.iOS;
using Fabric.Internal.Runtime;

namespace Fabric.Internal {
public class FabricInit : MonoBehaviour {

}
}
