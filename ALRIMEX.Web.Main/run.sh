#!/bin/sh
# The main web application's site. "run.sh": builds the site (bin/site: the build's output in bin/, Web.config,
# Global.asax, Views, Content, Scripts, the web areas), creates the database alrimex when missing (PostgreSQL on
# 127.0.0.1:55432) with its schema and initial data through the schema worker (ALRIMEX.Worker.DbSchema), updates the schema, adds the first
# user (ADMIN, password Admin-1, when missing) and serves it on http://127.0.0.1:8081/
# (fastcgi-mono-server4 on 127.0.0.1:9002 behind nginx, logs in bin/run/logs; Redis on 127.0.0.1:6379, the second-level cache,
# notifications and locks the OData service and the batch-task host share, started when none answers).
# "run.sh stop": stops the site and nginx.
# The server runs with the site's bin on MONO_PATH: its own domain then reads the site's exceptions (log4net types) and
# answers the error page instead of dropping the request. It watches no files (MONO_MANAGED_WATCHER=disabled): each of Mono's
# file watchers takes an inotify instance, and the site's used up the 128 that all the user's programs share.
# "run.sh adduser USER PASSWORD": gives the user (created when missing) that password in the site's database.
set -e
cd "$(dirname "$0")"
RUN=$PWD/bin/run SITE=$PWD/bin/site WEB=src/ALRIMEX/Web/Main
adduser() {
    mcs -nowarn:1701,1702 -out:$SITE/bin/AddUser.exe AddUser.cs -r:System.Configuration -r:System.Web -r:System.Web.ApplicationServices \
        $(for a in MiroLin.BL MiroLin.Tech.BL NHibernate Castle.Windsor Castle.Core; do echo -r:$SITE/bin/$a.dll; done)
    cp $SITE/Web.config $SITE/bin/AddUser.exe.config
    mono $SITE/bin/AddUser.exe "$@"
}
if [ "$1" = adduser ]; then shift; adduser "$@"; exit; fi
if [ -f $RUN/fastcgi.pid ]; then kill $(cat $RUN/fastcgi.pid) 2>/dev/null || true; rm $RUN/fastcgi.pid; fi
if [ -f $RUN/nginx.pid ]; then nginx -p $RUN/ -c $PWD/nginx.conf -s stop || true; fi
[ "$1" = stop ] && exit 0
dotnet build ALRIMEX.Web.Main.csproj -v q -clp:NoSummary
mkdir -p $SITE/bin $RUN/logs $RUN/temp
redis-cli -p 6379 ping >/dev/null 2>&1 || redis-server --bind 127.0.0.1 --port 6379 --daemonize yes --dir $RUN --logfile $RUN/logs/redis.log
cp -r bin/Debug/. $SITE/bin/
cp bin/Debug/ALRIMEX.Web.Main.dll.config $SITE/Web.config
cp $WEB/Global.asax $SITE/
(cd $WEB && tar cf - --exclude='*.cs' Views Content Scripts) | tar xf - -C $SITE
# The web areas (MVC areas the site registers from its bin): their build in the site's bin, their views under
# ~/Modules/<module name of their ModuleData>/Views.
for a in ALRIMEX.Batigest.Web/ALRIMEX.Batigest.Web:Batigest.Web BRADEREX.GeneralSetup.Web/BRADEREX.GeneralSetup.Web:GeneralSetup.Web \
    BRADEREX.Reconciliation.Web/BRADEREX.Reconciliation.Web:Reconciliation.Web BRADEREX.Administration.Web/BRADEREX.Administration.Web:Administration.Web \
    BRADEREX.Cash.Web/BRADEREX.Cash.Web:Cash.Web BRADEREX.AccAuthorization.Web/BRADEREX.AccAuthorization.Web:AccAuthorization.Web \
    RALRENEX.Web/RALRENEX.Web:Web; do
    p=../${a%%:*}.csproj d=$(dirname ../${a%%:*}) m=$SITE/Modules/${a##*:}
    dotnet build $p -v q -clp:NoSummary
    cp -r $d/bin/Debug/. $SITE/bin/
    find $d -type d -name Views | while read v; do mkdir -p $m/Views; cp -r $v/. $m/Views/; done
done
# MVC looks for a view by the route's casing: the URLs are lowercase (RouteConfig: ~/Views/useraccount/logon.cshtml) and
# the default action is "Logon" (~/Views/UserAccount/Logon.cshtml); this file system tells case apart, so each view is
# also laid out with its folder and name in lowercase and its name capitalized (again when the view changed).
(cd $SITE && find Views Modules -name '*.cshtml' | while read f; do d=$(dirname "$f"); n=$(basename "$f" | tr A-Z a-z)
    case $d in Views*) ld="Views/$(echo "${d#Views}" | tr A-Z a-z | sed 's#^/##')";; *) ld="$(dirname "$d")/$(basename "$d" | tr A-Z a-z)";; esac
    for l in "$ld/$n" "$d/$n" "$d/$(echo "$n" | cut -c1 | tr a-z A-Z)$(echo "$n" | cut -c2-)"; do
        [ "$l" -ef "$f" ] || { [ -e "$l" ] && ! [ "$f" -nt "$l" ]; } || { mkdir -p "$(dirname "$l")"; cp -p "$f" "$l"; }; done; done)
# A new database gets its schema and initial data (rights, policies, roles, profiles, module data) from the schema
# worker (ALRIMEX.Worker.DbSchema), as its callers run it: Worker.DbSchema.exe with its settings file (Type 3: CreateSchema).
if ! psql -h 127.0.0.1 -p 55432 -U postgres -tAc "select 1 from pg_database where datname='alrimex'" | grep -q 1; then
    createdb -h 127.0.0.1 -p 55432 -U postgres alrimex
    dotnet build ../ALRIMEX.Worker.DbSchema/ALRIMEX.Worker.DbSchema.csproj -v q -clp:NoSummary
    echo '{"Type":3,"ConnectionString":"Host=127.0.0.1;Port=55432;Username=postgres;Database=alrimex","LocaleForDataInit":"en-US"}' >$RUN/dbschema.json
    (cd ../ALRIMEX.Worker.DbSchema/bin/Debug && mono Worker.DbSchema.exe $RUN/dbschema.json)
fi
adduser ADMIN Admin-1 missing
nginx -p $RUN/ -c $PWD/nginx.conf
MONO_PATH=$SITE/bin MONO_MANAGED_WATCHER=disabled nohup fastcgi-mono-server4 /applications=/:$SITE /socket=tcp:127.0.0.1:9002 >$RUN/logs/fastcgi.log 2>&1 &
echo $! >$RUN/fastcgi.pid
