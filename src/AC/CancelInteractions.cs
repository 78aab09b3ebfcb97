/*
 * Four cancel conditions; ViaScriptOnly, the last, has value 3.
 */
namespace AC{public enum CancelInteractions{CursorLeavesMenuOrHotspot,CursorLeavesMenu,ClickOffMenu,
ViaScriptOnly};}
