/*
 * A MonoBehaviour with only an empty constructor and no behaviour.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using IxtaVan;

namespace Dorvofen
{
    public class TestButton : MonoBehaviour
    {
        public TestButton()
        { }
    }
}
