#!/usr/bin/env bash
# Installs what WDS needs from Debian's packages (its web server nginx with fastcgi-mono-server4 is
# started by scripts/start.sh) and starts its services on this machine:
# MariaDB (standing in for SQL Server 2000) with the sa login, and CUPS with the cups-pdf
# printer "PDF" for the kitchen tickets (written to ~/PDF). Safe to run again.
set -e
SA_PASSWORD=${WDS_SA_PASSWORD:-wds}
# fonts-wqy-microhei gives the forms' buttons their Chinese text.
PACKAGES="mono-complete mariadb-server cups printer-driver-cups-pdf poppler-utils xvfb x11-utils xdotool curl fonts-wqy-microhei nginx-light mono-fastcgi-server4"
missing=""
for p in $PACKAGES; do dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"; done
if [ -n "$missing" ]; then
	apt-get update -q
	DEBIAN_FRONTEND=noninteractive apt-get install -y -q $missing
fi
# The code's font "宋体" (the installer's buttons, the kitchen tickets) is WenQuanYi Micro Hei here, for
# its Chinese glyphs only: Latin text comes from the fallback font, so that a ticket holds one subset
# of each font and cups-pdf (ghostscript) keeps all its text readable.
cat > /etc/fonts/conf.d/30-wds-songti.conf <<'EOF'
<?xml version="1.0"?>
<!DOCTYPE fontconfig SYSTEM "fonts.dtd">
<fontconfig>
	<alias><family>宋体</family><prefer><family>WenQuanYi Micro Hei</family></prefer></alias>
	<match target="scan">
		<test name="family"><string>WenQuanYi Micro Hei</string></test>
		<edit name="charset" mode="assign"><minus><name>charset</name><charset><range><int>0</int><int>255</int></range></charset></minus></edit>
	</match>
</fontconfig>
EOF
fc-cache -f >/dev/null
if ! mysqladmin ping >/dev/null 2>&1; then
	mkdir -p /run/mysqld && chown mysql /run/mysqld
	(setsid mysqld_safe >/tmp/wds-mysqld.log 2>&1 &)
	for i in $(seq 60); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
fi
mysql -e "CREATE USER IF NOT EXISTS 'sa'@'localhost' IDENTIFIED BY '$SA_PASSWORD';
	CREATE USER IF NOT EXISTS 'sa'@'%' IDENTIFIED BY '$SA_PASSWORD';
	GRANT ALL ON *.* TO 'sa'@'localhost' WITH GRANT OPTION; GRANT ALL ON *.* TO 'sa'@'%' WITH GRANT OPTION;"

if ! lpstat -r | grep -qx "scheduler is running"; then
	(setsid cupsd >/dev/null 2>&1 &)
	for i in $(seq 30); do lpstat -r | grep -qx "scheduler is running" && break; sleep 1; done
fi
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -v cups-pdf:/ -E -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null
