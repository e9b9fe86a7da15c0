; NavigationalCapture.ahk - records the launch password for RocketLauncherUI's password form.
; Every press of a player 1 or player 2 navigation key appends its direction ("up", "down",
; "left", "right", "p2up", "p2down", "p2left" or "p2right") to the captured sequence and puts
; the whole sequence on the clipboard, where the form picks up the newly added direction.
; RocketLauncherUI writes the configured navigation keys in place of the NAVKEYS line and stops
; the script when the form closes.
#NoEnv
#Persistent
#SingleInstance Force
#NoTrayIcon

Captured := ""
BindNavKeys()
return

BindNavKeys()
{
<<NAVKEYS>>
	BindKeys(navUpKey, "up")
	BindKeys(navDownKey, "down")
	BindKeys(navLeftKey, "left")
	BindKeys(navRightKey, "right")
	BindKeys(navP2UpKey, "p2up")
	BindKeys(navP2DownKey, "p2down")
	BindKeys(navP2LeftKey, "p2left")
	BindKeys(navP2RightKey, "p2right")
}

; keys is a hotkey list as RocketLauncher.ini stores it, joined with "|". Empty entries and
; "none" bind nothing.
BindKeys(keys, direction)
{
	Loop, Parse, keys, |
	{
		key := Trim(A_LoopField)
		if (key = "" || key = "none")
			continue
		fn := Func("AddDirection").Bind(direction)
		Hotkey, %key%, % fn, UseErrorLevel
	}
}

AddDirection(direction)
{
	global Captured
	Captured .= direction
	Clipboard := Captured
}

