using UnityEngine;
using UnityEngine.UI;

namespace OBTAVEL
{
    /// <summary>
    /// Base of the settings toggles: reports every change of its Toggle. SetToggle changes the toggle,
    /// which reports the change as well.
    /// </summary>
    [RequireComponent(typeof(Toggle))]
    public abstract class ToggleButton : MonoBehaviour
    {
        private Toggle toggle;

        protected virtual void Awake()
        {
            toggle = GetComponent<Toggle>();
            toggle.onValueChanged.AddListener(OnValueChanged);
        }

        protected abstract void OnValueChanged(bool param);

        protected void SetToggle(bool value)
        {
            toggle.isOn = value;
        }
    }
}
