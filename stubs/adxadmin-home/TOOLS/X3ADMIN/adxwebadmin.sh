#!/bin/sh
# Stand-in for the administration request tool of an administration host
# (<all.host.installtoolspath>/TOOLS/X3ADMIN/adxwebadmin.sh, or the component's adxadminpath), which
# is not rebuilt here. The modules (ModuleCtrl.AdxAdminRequest and its overrides) write a request
# file and a command file that runs this tool as
#   adxwebadmin.sh -l LANG -t TOOLSPATH -d DATAPATH -p REQUEST.xml -r REPLYNAME -n 100 -dir_log DIR
# and then read DIR/REPLYNAME, whose name is <component family>_<component name>_<request id>_reply.xml.
# A request is <x3webadmin><request id="ID"><data>...</data></request></x3webadmin>; the reply is
# <x3webadmin><reply id="ID"><status>ok|ko</status><data>...</data><messages>...</messages></reply>
# </x3webadmin> (error texts in <message typ="ERROR">).
# This stand-in answers from what it was sent and from the stand-in installation's files; what a
# component holds is kept as one file per "get" request in DATAPATH/x3webadmin/<get id>.xml (the
# content of the reply's <data>):
#   get...          (getrepository, getconfig, getadxsols, getx3world, getservices, poolgetdef ...)
#                   the stored file; without one: getconfig* = the component's own keys in
#                   inst/adxinstalls.xml, getrepository* = an error (no dictionary), others = no data.
#   set... / del... (setconfig, setadxsols, setx3world, poolsetdef / pooldeldef ...) the children of
#                   the request's <data> replace (set) or remove (del) those of the matching get...
#                   file with the same element name and id attribute; set keeps the others.
#                   poolsetdef / pooldeldef do so inside poolgetdef's <admreply>, and give a new
#                   pool the state 4 (stopped) in poolgetstate, or drop the state of a deleted one.
#   start / stop / restart   the state of the service(s) named in <services> in getservices.
#   poolstart / poolstop / poollock / poolunlock   the state of the pool named by the request's
#                   <entries id="..."/> (one of poolgetdef's pools) in poolgetstate: the pool state
#                   codes of the com library's CPoolEntries, 2 started, 4 stopped, 22 locked,
#                   24 unlocked (the panel shows 24 as started); a pool with no state yet gets one.
#   resetcomponent  drops the stored configuration (getconfig comes from adxinstalls.xml again).
# Any other request gets a "ko" reply saying the stand-in does not know it.
# Writes only under DATAPATH/x3webadmin and DIR; needs sh, sed, awk.

usage() { echo "adxwebadmin.sh: $1" >&2; exit 1; }

while [ $# -gt 0 ]; do
  case "$1" in
    -l) lang=$2; shift 2;;
    -t) tools=$2; shift 2;;
    -d) data=$2; shift 2;;
    -p) request=$2; shift 2;;
    -r) reply=$2; shift 2;;
    -n) shift 2;;
    -dir_log) dir=$2; shift 2;;
    *) usage "unknown option $1";;
  esac
done
[ -n "$request" ] && [ -n "$reply" ] && [ -n "$data" ] && [ -n "$dir" ] || usage "-p, -r, -d and -dir_log are required"
[ -f "$request" ] || usage "request file $request not found"
[ -d "$data" ] || usage "data path $data not found"

out=$dir/$reply
store=$data/x3webadmin
adminhome=$(cd "$(dirname "$0")/../.." && pwd)
mkdir -p "$store" || exit 1

xml=$(tr -d '\r\n' < "$request")
id=$(printf '%s' "$xml" | sed -n 's/.*<request[^>]* id="\([^"]*\)".*/\1/p')
[ -n "$id" ] || usage "no request id in $request"
# content of the request's <data> (empty for <data/>)
body=$(printf '%s' "$xml" | sed -n 's/<data>/@DATA@/; /@DATA@/!d; s/^.*@DATA@//; s#</data></request>.*$##; p')

# component of the reply name: <family>_<name>_<id>_reply.xml
rest=${reply%_"$id"_reply.xml}
family=${rest%%_*}
name=${rest#*_}

esc() { printf '%s' "$1" | sed 's/&/\&amp;/g; s/</\&lt;/g; s/>/\&gt;/g'; }

reply_ok() {
  printf '<?xml version="1.0" encoding="UTF-8"?>\n<x3webadmin><reply id="%s"><status>ok</status><data>%s</data><messages/></reply></x3webadmin>\n' "$id" "$1" > "$out"
}

reply_ko() {
  printf '<?xml version="1.0" encoding="UTF-8"?>\n<x3webadmin><reply id="%s"><status>ko</status><data/><messages><message typ="ERROR">%s</message></messages></reply></x3webadmin>\n' "$id" "$(esc "$1")" > "$out"
}

# the component's own keys (one-level elements of its module in inst/adxinstalls.xml; an empty one
# may be written over two lines, its closing tag alone on the second)
module_keys() {
  awk -v n="$name" -v f="$family" '
    index($0, "<module ") { inmod = index($0, "name=\"" n "\"") && index($0, "family=\"" f "\""); next }
    index($0, "</module>") { inmod = 0; next }
    inmod { sub(/^[ \t]+/, ""); sub(/[ \t\r]+$/, ""); if ($0 ~ /^<[^!?]/) printf "%s", $0 }' \
    "$adminhome/inst/adxinstalls.xml"
}

# prints the stored data of a get request, or its fallback; returns 1 when there is none
current() {
  if [ -f "$store/$1.xml" ]; then
    tr -d '\r\n' < "$store/$1.xml"
  else
    case "$1" in
      getconfig*) module_keys;;
      getrepository*|poolgetrepository*) return 1;;
    esac
  fi
}

# the children of the <admreply> element of $1 (a pools' file)
inner() { printf '%s' "$1" | sed -n 's#^.*<admreply>##; s#</admreply>.*$##; p'; }

# merge (set) or remove (del) the top-level elements of $2 into/from $1, by element name and id
merge() {
  printf '%s\n%s\n' "$1" "$2" | awk -v mode="$3" '
    function split_top(s, arr,    n, depth, start, i, j, tag) {
      n = 0; depth = 0; start = 0; i = 1
      while ((j = index(substr(s, i), "<")) > 0) {
        i += j - 1
        if ((j = index(substr(s, i), ">")) == 0) break
        tag = substr(s, i, j)
        if (tag !~ /^<[?!]/) {
          if (depth == 0 && !start) start = i
          if (tag ~ /^<\//) depth--
          else if (tag !~ /\/>$/) depth++
          if (depth == 0) { arr[++n] = substr(s, start, i + j - start); start = 0 }
        }
        i += j
      }
      return n
    }
    function key(e,    k, i) {
      k = e; sub(/^</, "", k); sub(/[ \t\/>].*$/, "", k)
      if (match(e, /^<[^>]* id="[^"]*"/)) { i = substr(e, 1, RLENGTH); sub(/^.* id="/, "", i); sub(/"$/, "", i); k = k "#" i }
      return k
    }
    NR == 1 { nc = split_top($0, cur); next }
    NR == 2 { nr = split_top($0, req) }
    END {
      for (i = 1; i <= nr; i++) sent[key(req[i])] = req[i]
      for (i = 1; i <= nc; i++) {
        k = key(cur[i])
        if (k in sent) { if (mode == "set") printf "%s", sent[k]; done[k] = 1 }
        else printf "%s", cur[i]
      }
      if (mode == "set") for (i = 1; i <= nr; i++) if (!(key(req[i]) in done)) { printf "%s", req[i]; done[key(req[i])] = 1 }
    }'
}

case "$id" in
  resetcomponent)
    rm -f "$store/getconfig.xml" && reply_ok "";;
  poolstart|poolstop|poollock|poolunlock)
    case "$id" in poolstart) state=2;; poolstop) state=4;; poollock) state=22;; *) state=24;; esac
    pool=$(printf '%s' "$body" | sed -n 's/.*<entries[^>]* id="\([^"]*\)".*/\1/p')
    case "$(current poolgetdef)" in
      *"<entries id=\"$pool\""*) ;;
      *) reply_ko "adxwebadmin.sh (stand-in): no web services pool '$pool' on $family $name"; exit 0;;
    esac
    s=$(merge "$(inner "$(current poolgetstate)")" "<entries id=\"$pool\" state=\"$state\"/>" set)
    printf '<admreply>%s</admreply>' "$s" > "$store/poolgetstate.xml" && reply_ok "" \
      || reply_ko "adxwebadmin.sh (stand-in): could not write $store/poolgetstate.xml";;
  *get*)
    if d=$(current "$id"); then
      reply_ok "$d"
    else
      reply_ko "adxwebadmin.sh (stand-in): no dictionary for $family $name ($store/$id.xml)"
    fi;;
  *set*|*del*)
    get=$(printf '%s' "$id" | sed 's/set/get/; s/del/get/')
    case "$id" in *set*) mode=set;; *) mode=del;; esac
    d=$(current "$get")
    case "$get" in
      poolgetdef)
        # the pools stand in <admreply>; a pool defined gets a state (4, stopped), one deleted loses it
        d="<admreply>$(merge "$(inner "$d")" "$body" "$mode")</admreply>"
        s=$(inner "$(current poolgetstate)")
        for p in $(printf '%s' "$body" | grep -o '<entries [^>]*id="[^"]*"' | sed 's/.* id="//; s/"$//'); do
          case "$mode $s" in
            del*) s=$(merge "$s" "<entries id=\"$p\"/>" del);;
            *"<entries id=\"$p\""*) ;;
            *) s="$s<entries id=\"$p\" state=\"4\"/>";;
          esac
        done
        printf '<admreply>%s</admreply>' "$s" > "$store/poolgetstate.xml";;
      *) d=$(merge "$d" "$body" "$mode");;
    esac
    printf '%s' "$d" > "$store/$get.xml.new" && mv "$store/$get.xml.new" "$store/$get.xml" && reply_ok "" \
      || reply_ko "adxwebadmin.sh (stand-in): could not write $store/$get.xml";;
  start|stop|restart)
    [ "$id" = stop ] && state=stop || state=run
    svc=$(printf '%s' "$body" | sed -n 's/.*<service[^>]* id="\([^"]*\)".*/\1/p')
    d=$(current getservices)
    case "$d" in
      *"<service id=\"$svc\""*)
        printf '%s' "$d" | sed 's#<service #\n<service #g' \
          | sed "/^<service id=\"$svc\"/ s#<state\([^>]*\) status=\"[^\"]*\"#<state\1 status=\"$state\"#" \
          | tr -d '\n' > "$store/getservices.xml" && reply_ok "";;
      *) reply_ko "adxwebadmin.sh (stand-in): no service '$svc' on $family $name";;
    esac;;
  *)
    reply_ko "adxwebadmin.sh (stand-in): request '$id' is not known by the stand-in";;
esac
exit 0
