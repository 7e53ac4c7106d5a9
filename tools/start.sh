#!/usr/bin/env bash
# Starts the site: MariaDB (tools/db.sh), fastcgi-mono-server4 on src/www behind nginx, serving
# http://127.0.0.1:${PORT:-8080}/ until stopped (Ctrl-C or kill of this script's PID).
set -e
root="$(cd "$(dirname "$0")/.." && pwd)"
port="${PORT:-8080}"
fcgi=$((port + 1000))
run="$root/.run/site-$port"
mkdir -p "$run/tmp" "$run/logs" /tmp/relax-mail
bash "$root/tools/db.sh"
# the site's sitemap, which the admin pages append to,
# and the folders uploads are saved in
mkdir -p "$root"/src/www/Images/{Staff,News,ImgComic,Video,RagComic,Advertise,u}
[ -f "$root/src/www/sitemap.xml" ] || echo '<urlset></urlset>' > "$root/src/www/sitemap.xml"
cat > "$run/nginx.conf" <<CONF
worker_processes 1;
daemon off;
pid $run/nginx.pid;
error_log $run/logs/error.log;
events { worker_connections 64; }
http {
  include /etc/nginx/mime.types;
  access_log $run/logs/access.log;
  client_max_body_size 20m;
  client_body_temp_path $run/tmp/body;
  fastcgi_temp_path $run/tmp/fastcgi;
  proxy_temp_path $run/tmp/proxy;
  uwsgi_temp_path $run/tmp/uwsgi;
  scgi_temp_path $run/tmp/scgi;
  server {
    listen 127.0.0.1:$port;
    root $root/src/www;
    location ~* ^/(bin|obj|App_Start)(/|$) { return 404; }
    # stand-in for the public video host's thumbnails (Web.config VideoThumbUrl): stubs/video-thumb.jpg for any code
    location /stub-video-thumbs/ { root $root/stubs; rewrite ^ /video-thumb.jpg break; }
    # and for the sign-in provider's profile pictures (Web.config FacebookPictureUrl): the same image
    location /stub-avatars/ { root $root/stubs; rewrite ^ /video-thumb.jpg break; }
    location / {
      fastcgi_pass 127.0.0.1:$fcgi;
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
    }
  }
}
CONF
export MONO_IOMAP=all
TMPDIR="$run/tmp" fastcgi-mono-server4 /applications=/:"$root/src/www" /socket=tcp:127.0.0.1:$fcgi >"$run/logs/fastcgi.log" 2>&1 &
fpid=$!
nginx -c "$run/nginx.conf" -p "$run" &
npid=$!
trap 'kill $fpid $npid 2>/dev/null; wait; exit 0' INT TERM
echo "serving http://127.0.0.1:$port/"
wait
