#!/bin/sh
# The OData service's site. "site.sh": builds the site (bin/site: the build's output in bin/, Web.config, Global.asax)
# and serves it on http://127.0.0.1:8080/ (fastcgi-mono-server4 on 127.0.0.1:9001 behind nginx, logs in bin/run/logs;
# Redis on 127.0.0.1:6379 started when none answers). "site.sh stop": stops the service and nginx.
# "site.sh adduser USER PASSWORD": gives the user (created when missing) that password in the site's database.
set -e
cd "$(dirname "$0")"
RUN=$PWD/bin/run SITE=$PWD/bin/site
if [ "$1" = adduser ]; then
    mcs -nowarn:1701,1702 -out:$SITE/bin/AddUser.exe AddUser.cs -r:System.Configuration -r:System.Web -r:System.Web.ApplicationServices \
        $(for a in MiroLin.BL MiroLin.Tech.BL ALRIMEX.OData.Main NHibernate Castle.Windsor Castle.Core; do echo -r:$SITE/bin/$a.dll; done)
    cp $SITE/Web.config $SITE/bin/AddUser.exe.config
    exec mono $SITE/bin/AddUser.exe "$2" "$3"
fi
if [ -f $RUN/fastcgi.pid ]; then kill $(cat $RUN/fastcgi.pid) 2>/dev/null || true; rm $RUN/fastcgi.pid; fi
if [ -f $RUN/nginx.pid ]; then nginx -p $RUN/ -c $PWD/nginx.conf -s stop || true; fi
[ "$1" = stop ] && exit 0
dotnet build ALRIMEX.OData.Main.csproj -v q -clp:NoSummary
mkdir -p $SITE/bin $RUN/logs $RUN/temp
cp -r bin/Debug/. $SITE/bin/
cp bin/Debug/ALRIMEX.OData.Main.dll.config $SITE/Web.config
cp Global.asax $SITE/
redis-cli -p 6379 ping >/dev/null 2>&1 || redis-server --bind 127.0.0.1 --port 6379 --daemonize yes --dir $RUN --logfile $RUN/logs/redis.log
nginx -p $RUN/ -c $PWD/nginx.conf
nohup fastcgi-mono-server4 /applications=/:$SITE /socket=tcp:127.0.0.1:9001 >$RUN/logs/fastcgi.log 2>&1 &
echo $! >$RUN/fastcgi.pid
