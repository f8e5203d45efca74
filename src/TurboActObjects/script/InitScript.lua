-- Init script, run at start when expert mode is off: chooses the pages that are shown.
-- arg1 = Settings, arg2 = Calibration, arg3 = Analyse, arg4 = Database; only "true" shows a page.
arg1 = "true"
arg2 = "true"
arg3 = "false"
arg4 = "false"
LogEntry("Init script: Settings and Calibration pages")
-- The start script runs after this one: it puts the actuator list, the angle and the result on the
-- Calibration page.
SetStartScript(ScriptPath .. "/TurboActObjects/script/Turbo/StartScript.lua")
