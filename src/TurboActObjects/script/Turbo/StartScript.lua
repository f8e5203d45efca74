-- Start script, named by InitScript.lua: the parameters of the Calibration page. Their components
-- (dbparametercontrol) show the actuator list, the turbo angle and the script result; a double
-- click in the list selects an actuator.
InitParam("LUA", "ALREVEXOK", "false")
SetParamProperty("TURBOACTLST", "DoubleClickInList", "true")
InitParam("LUA", "TURBOACTLST", "")
InitParam("LUA", "TURBOANGLE", "0")
LogEntry("Start script: actuator list, angle and result")
replyMessage = "pass"
