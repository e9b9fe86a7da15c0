; KeyCapture.ahk - waits up to 5 seconds for one key press or joystick button and puts its
; AutoHotkey name on the clipboard: the typed character for text keys (for example "a"), the
; key name for other keys (for example "F1", "Enter" or "LControl") and "<n>Joy<button>" for
; joystick buttons (for example "1Joy3").
#NoEnv
#SingleInstance Force
#NoTrayIcon

EndKeys := "{LControl}{RControl}{LAlt}{RAlt}{LShift}{RShift}{LWin}{RWin}{AppsKey}"
	. "{F1}{F2}{F3}{F4}{F5}{F6}{F7}{F8}{F9}{F10}{F11}{F12}"
	. "{Left}{Right}{Up}{Down}{Home}{End}{PgUp}{PgDn}{Del}{Ins}{BS}"
	. "{CapsLock}{NumLock}{ScrollLock}{PrintScreen}{Pause}{Enter}{Tab}{Esc}{Space}"
	. "{NumpadEnter}{NumpadDel}{NumpadIns}{NumpadClear}{NumpadUp}{NumpadDown}{NumpadLeft}{NumpadRight}"
	. "{NumpadHome}{NumpadEnd}{NumpadPgUp}{NumpadPgDn}{NumpadDiv}{NumpadMult}{NumpadAdd}{NumpadSub}"

Clipboard =
Loop, 50
{
	Input, key, L1 T0.1, %EndKeys%
	if InStr(ErrorLevel, "EndKey:")
		key := SubStr(ErrorLevel, 8)
	if (key = "")
		key := FindJoyButton()
	if (key != "")
	{
		Clipboard := key
		break
	}
}
ExitApp

FindJoyButton()
{
	Loop, 16
	{
		joy := A_Index
		GetKeyState, buttons, %joy%JoyButtons
		if buttons is not integer
			continue
		Loop, %buttons%
		{
			if GetKeyState(joy . "Joy" . A_Index)
				return joy . "Joy" . A_Index
		}
	}
	return ""
}
