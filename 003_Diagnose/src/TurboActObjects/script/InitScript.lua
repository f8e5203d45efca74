-- Init script, run at start when expert mode is off: chooses the pages that are shown.
-- arg1 = Settings, arg2 = Calibration, arg3 = Analyse, arg4 = Database; only "true" shows a page.
arg1 = "true"
arg2 = "true"
arg3 = "false"
arg4 = "false"
LogEntry("Init script: Settings and Calibration pages")
