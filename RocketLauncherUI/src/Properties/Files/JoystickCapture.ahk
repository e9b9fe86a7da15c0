; JoystickCapture.ahk - waits up to 5 seconds for a joystick axis move or a POV (D-pad) press
; and puts its name on the clipboard, for example "1JoyX+", "1JoyY-" or "2JoyPOVUp".
; RocketLauncherUI writes the dead zone in place of %1% below: an axis counts once it is more
; than that many percent away from its centre.
#NoEnv
#SingleInstance Force
#NoTrayIcon

Deadzone = %1%

Clipboard =
Loop, 50
{
	found := FindJoyInput(Deadzone)
	if (found != "")
	{
		Clipboard := found
		break
	}
	Sleep, 100
}
ExitApp

FindJoyInput(deadzone)
{
	Loop, 16
	{
		joy := A_Index
		GetKeyState, name, %joy%JoyName
		if (name = "")
			continue
		GetKeyState, info, %joy%JoyInfo
		axes := "XY"
		Loop, Parse, info
		{
			if InStr("ZRUV", A_LoopField, true)
				axes .= A_LoopField
		}
		Loop, Parse, axes
		{
			GetKeyState, pos, %joy%Joy%A_LoopField%
			if pos is not number
				continue
			dist := (pos - 50) * 2
			if (dist > deadzone)
				return joy . "Joy" . A_LoopField . "+"
			if (dist < -deadzone)
				return joy . "Joy" . A_LoopField . "-"
		}
		if InStr(info, "P", true)
		{
			GetKeyState, pov, %joy%JoyPOV
			if pov is not integer
				continue
			if (pov >= 0)
			{
				dirs := ["Up", "Right", "Down", "Left"]
				return joy . "JoyPOV" . dirs[Mod(Round(pov / 9000), 4) + 1]
			}
		}
	}
	return ""
}

