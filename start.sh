#!/usr/bin/env bash
# Starts the site on a clean machine or again on a started one: installs what is missing, starts
# MariaDB, (re)creates database fenlenix from src/App_Data/fenlenix.sql, builds, and serves src/
# with fastcgi-mono-server4 behind nginx at http://127.0.0.1:8080/.
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
run=$root/.run
mkdir -p "$run"

missing=()
command -v mono >/dev/null || missing+=(mono-complete)
command -v fastcgi-mono-server4 >/dev/null || missing+=(mono-fastcgi-server4)
command -v nginx >/dev/null || missing+=(nginx-light)
command -v mariadbd >/dev/null || missing+=(mariadb-server)
if ((${#missing[@]})); then
  apt-get update -q
  DEBIAN_FRONTEND=noninteractive apt-get install -y -q "${missing[@]}"
fi

# MariaDB, with the table names of the code's mixed spellings meeting as on Windows.
printf '[mysqld]\nbind-address = 127.0.0.1\nport = 3306\nlower_case_table_names = 1\n' > /etc/mysql/mariadb.conf.d/90-fenlenix.cnf
if ! mysqladmin ping --silent 2>/dev/null || [ "$(mysql -uroot -N -e 'select @@lower_case_table_names')" != 1 ]; then
  service mariadb stop >/dev/null 2>&1 || true
  service mariadb start
fi
mysql -uroot <<SQL
DROP DATABASE IF EXISTS fenlenix;
CREATE DATABASE fenlenix CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'fenlenix'@'127.0.0.1' IDENTIFIED BY 'fenlenix';
CREATE USER IF NOT EXISTS 'fenlenix'@'localhost' IDENTIFIED BY 'fenlenix';
GRANT ALL ON fenlenix.* TO 'fenlenix'@'127.0.0.1';
GRANT ALL ON fenlenix.* TO 'fenlenix'@'localhost';
DROP DATABASE IF EXISTS welberixaccess;
CREATE DATABASE welberixaccess CHARACTER SET utf8mb4;
GRANT ALL ON welberixaccess.* TO 'fenlenix'@'127.0.0.1';
GRANT ALL ON welberixaccess.* TO 'fenlenix'@'localhost';
DROP DATABASE IF EXISTS fptemplate;
CREATE DATABASE fptemplate CHARACTER SET utf8mb4;
GRANT SELECT ON fptemplate.* TO 'fenlenix'@'127.0.0.1';
GRANT SELECT ON fptemplate.* TO 'fenlenix'@'localhost';
SQL
mysql -uroot fenlenix < "$root/src/App_Data/fenlenix.sql"
mysql -uroot welberixaccess < "$root/src/App_Data/welberixaccess.sql"

dotnet build "$root/src/Fenlenix.csproj" -nologo -v q

# The SMTP stand-in the settings rows point at (SMTP, Port): it prints each message it receives.
[ -f "$run/smtpd.pid" ] && kill "$(cat "$run/smtpd.pid")" 2>/dev/null || true
setsid nohup python3 -u -m smtpd -n -c DebuggingServer 127.0.0.1:2525 > "$run/smtpd.log" 2>&1 < /dev/null &
echo $! > "$run/smtpd.pid"

# fastcgi-mono-server4 on a local port, nginx in front of it.
[ -f "$run/fastcgi.pid" ] && kill "$(cat "$run/fastcgi.pid")" 2>/dev/null && sleep 1 || true
MONO_IOMAP=all setsid nohup fastcgi-mono-server4 /applications=/:"$root/src" /socket=tcp:127.0.0.1:9099 \
  /logfile="$run/fastcgi.log" /loglevels=Standard > "$run/mono.out" 2>&1 < /dev/null &
echo $! > "$run/fastcgi.pid"
cat > /etc/nginx/sites-enabled/fenlenix <<NGINX
server {
    listen 127.0.0.1:8080;
    root $root/src;
    # Pages the code names in another case than their files (IIS is case-insensitive).
    rewrite (?i)^/(default\.aspx)?$ /Default.aspx last;
    rewrite (?i)^/login\.aspx$ /login.aspx last;
    rewrite (?i)^/userentry\.aspx$ /userentry.aspx last;
    # Redirect targets that do not exist, joined to the page doing that work.
    rewrite (?i)^/useraccess\.aspx$ /admin.aspx last;
    rewrite (?i)^/admin_add\.aspx$ /userentry.aspx last;
    rewrite (?i)^/FenlenixAuth\.aspx$ /login.aspx redirect;
    rewrite (?i)^/Management/UM_UserLogin\.aspx$ /login.aspx redirect;
    rewrite (?i)^/login_err\.aspx$ /login.aspx redirect;
    rewrite (?i)^/empUploadFmTerminal\.aspx$ /uploaduser.aspx redirect;
    rewrite (?i)^/empUploadFpTemplate\.aspx$ /upload_template.aspx redirect;
    rewrite (?i)^/SessionExpire\.aspx$ /login.aspx redirect;
    # restore.aspx takes backups up to 10 MB (web.config maxRequestLength too).
    client_max_body_size 11m;
    location / {
        include /etc/nginx/fastcgi_params;
        fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        fastcgi_param PATH_INFO "";
        fastcgi_pass 127.0.0.1:9099;
    }
}
# The news feed that home.aspx's Update News fetches (setting NewsFeedURL).
server {
    listen 127.0.0.1:8081;
    root $root/feed;
}
NGINX
nginx -t -q
if pgrep -x nginx >/dev/null; then nginx -s reload; else nginx; fi

for i in $(seq 1 120); do
  if curl -s -o /dev/null -w '%{http_code}' http://127.0.0.1:8080/login.aspx | grep -q 200; then
    echo "Site started at http://127.0.0.1:8080/"; exit 0
  fi
  sleep 1
done
echo "The site did not answer; see $run/" >&2
exit 1
