/*
 * Contract with one member, ResetToDefault, that implementers must provide.
 */
using UnityEngine;

public interface OptionsSetting
{

	void ResetToDefault();

}
