; ActiveWindowsGrabber.ahk - started by the window title button of the module settings editor.
; In the game, Ctrl+Q puts the active window's title and class on the clipboard as
; "Title ahk_class Class" and ends the script. Ctrl+arrow keys move the active window by 20
; pixels, so what lies underneath it can be seen.
#NoEnv
#Persistent
#SingleInstance Force

^q::
	WinGetTitle, title, A
	WinGetClass, class, A
	Clipboard := Trim(title . " ahk_class " . class)
	ExitApp
return

^Up::MoveActiveWindow(0, -20)
^Down::MoveActiveWindow(0, 20)
^Left::MoveActiveWindow(-20, 0)
^Right::MoveActiveWindow(20, 0)

MoveActiveWindow(dx, dy)
{
	WinGetPos, x, y, , , A
	WinMove, A, , x + dx, y + dy
}

