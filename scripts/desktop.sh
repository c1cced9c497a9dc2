# Sourced by the scripts that run the Windows Forms programs: an X display (Xvfb :99 when there is
# none) and osql.exe on the PATH as the stand-in stubs/osql/osql, which the installer calls.
if [ -z "$DISPLAY" ]; then
	export DISPLAY=:99
	xdpyinfo >/dev/null 2>&1 || { (setsid Xvfb :99 -screen 0 1024x768x24 >/dev/null 2>&1 &); sleep 2; }
fi
mkdir -p /tmp/wds-bin
ln -sfn "$PWD/stubs/osql/osql" "/tmp/wds-bin/osql.exe "
export PATH="/tmp/wds-bin:$PATH"
